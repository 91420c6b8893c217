using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt16 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt16Converter : NumericConverterBase<UInt16>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt16Converter"/> class.
        /// </summary>
        public StringToUnsignedInt16Converter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out UInt16 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt16.MaxValue, out hex))
            {
                value = (UInt16)hex;
                return true;
            }

            return UInt16.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToUnsignedInt16Converter
} // LORVIVIO.Metadata.Model.Converters
