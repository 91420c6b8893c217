using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Byte values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt8Converter : NumericConverterBase<Byte>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt8Converter"/> class.
        /// </summary>
        public StringToUnsignedInt8Converter(NumericalConstants constants)
            : base(constants, Byte.TryParse, Byte.MaxValue, hex => (Byte)hex)
        {
        }
        #endregion
    } // StringToUnsignedInt8Converter
} // LORVIVIO.Metadata.Model.Converters
