namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// The order an enumeration's constants are offered in ("sort" attribute).
    /// </summary>
    public enum EnumerationSortMethod
    {
        /// <summary>
        /// The order of the definition file. The default.
        /// </summary>
        ByListOrder,

        /// <summary>
        /// By name.
        /// </summary>
        Alphabetical,

        /// <summary>
        /// By value.
        /// </summary>
        ByNumericValue
    } // EnumerationSortMethod
} // LORVIVIO.Metadata.Model.Definitions
