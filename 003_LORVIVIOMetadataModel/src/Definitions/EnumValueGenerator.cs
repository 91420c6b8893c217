namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// How an enumeration gives a value to a constant that has none ("generator" attribute).
    /// </summary>
    public enum EnumValueGenerator
    {
        /// <summary>
        /// The previous constant's value plus one; the first is 0. The default.
        /// </summary>
        Increment,

        /// <summary>
        /// The hash of the constant's name.
        /// </summary>
        Hash,

        /// <summary>
        /// A generator attribute with an unrecognised value; treated as Increment.
        /// </summary>
        Unrecognised
    } // EnumValueGenerator
} // LORVIVIO.Metadata.Model.Definitions
