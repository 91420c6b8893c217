using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Int16 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt16Converter : NumericConverterBase<Int16>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt16Converter"/> class.
        /// </summary>
        public StringToInt16Converter(NumericalConstants constants)
            : base(constants, Int16.TryParse, UInt16.MaxValue, hex => unchecked((Int16)hex))
        {
        }
        #endregion
    } // StringToInt16Converter
} // LORVIVIO.Metadata.Model.Converters
