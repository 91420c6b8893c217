using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Int64 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt64Converter : NumericConverterBase<Int64>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt64Converter"/> class.
        /// </summary>
        public StringToInt64Converter(NumericalConstants constants)
            : base(constants, Int64.TryParse, UInt64.MaxValue, hex => unchecked((Int64)hex))
        {
        }
        #endregion
    } // StringToInt64Converter
} // LORVIVIO.Metadata.Model.Converters
