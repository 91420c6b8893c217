namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The kinds of map, from the map element's type attribute.
    /// </summary>
    public enum MapType
    {
        /// <summary>
        /// "atMap", also used when the attribute is missing.
        /// </summary>
        Defined,

        /// <summary>
        /// "atBinaryMap".
        /// </summary>
        Binary,

        /// <summary>
        /// A type attribute with an unrecognised value.
        /// </summary>
        Unrecognised
    } // MapType
} // LORVIVIO.Metadata.Model.Definitions.Members
