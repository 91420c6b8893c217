using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to SByte values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt8Converter : NumericConverterBase<SByte>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt8Converter"/> class.
        /// </summary>
        public StringToInt8Converter(NumericalConstants constants)
            : base(constants, SByte.TryParse, Byte.MaxValue, hex => unchecked((SByte)hex))
        {
        }
        #endregion
    } // StringToInt8Converter
} // LORVIVIO.Metadata.Model.Converters
