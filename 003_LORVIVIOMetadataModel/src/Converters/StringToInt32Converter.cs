using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Int32 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt32Converter : NumericConverterBase<Int32>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt32Converter"/> class.
        /// </summary>
        public StringToInt32Converter(NumericalConstants constants)
            : base(constants, Int32.TryParse, UInt32.MaxValue, hex => unchecked((Int32)hex))
        {
        }
        #endregion
    } // StringToInt32Converter
} // LORVIVIO.Metadata.Model.Converters
