namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The key types of a map, from the map element's key attribute.
    /// </summary>
    public enum KeyType
    {
        /// <summary>
        /// No key attribute.
        /// </summary>
        Unknown,

        /// <summary>
        /// A key attribute with an unrecognised value.
        /// </summary>
        Unrecognised,

        /// <summary>
        /// "enum": a constant of the enumeration named by enumKey.
        /// </summary>
        Enum,

        /// <summary>
        /// "s8".
        /// </summary>
        Signed8,

        /// <summary>
        /// "s16".
        /// </summary>
        Signed16,

        /// <summary>
        /// "s32".
        /// </summary>
        Signed32,

        /// <summary>
        /// "u8".
        /// </summary>
        Unsigned8,

        /// <summary>
        /// "u16".
        /// </summary>
        UnsignedInt16,

        /// <summary>
        /// "u32".
        /// </summary>
        Unsigned32,

        /// <summary>
        /// "atHashString".
        /// </summary>
        HashString,

        /// <summary>
        /// "atHashValue".
        /// </summary>
        HashValue
    } // KeyType
} // LORVIVIO.Metadata.Model.Definitions.Members
