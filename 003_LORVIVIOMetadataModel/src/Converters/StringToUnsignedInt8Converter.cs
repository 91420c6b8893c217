using System;
using System.Globalization;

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
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Byte value)
        {
            UInt64 hex;
            if (TryParseHex(text, Byte.MaxValue, out hex))
            {
                value = (Byte)hex;
                return true;
            }

            return Byte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToUnsignedInt8Converter
} // LORVIVIO.Metadata.Model.Converters
