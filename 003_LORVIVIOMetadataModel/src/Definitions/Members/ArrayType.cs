namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The kinds of array, from the array element's type attribute.
    /// </summary>
    public enum ArrayType
    {
        /// <summary>
        /// No type attribute.
        /// </summary>
        Unknown,

        /// <summary>
        /// A type attribute with an unrecognised value.
        /// </summary>
        Unrecognised,

        /// <summary>
        /// "atArray": a variable length array.
        /// </summary>
        AtArray,

        /// <summary>
        /// "atFixedArray".
        /// </summary>
        Fixed,

        /// <summary>
        /// "atRangeArray".
        /// </summary>
        Range,

        /// <summary>
        /// "pointer": sized by size or sizeVar.
        /// </summary>
        Pointer,

        /// <summary>
        /// "member": an in-place array.
        /// </summary>
        Member
    } // ArrayType
} // LORVIVIO.Metadata.Model.Definitions.Members
