using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt64 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt64Converter : NumericConverterBase<UInt64>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt64Converter"/> class.
        /// </summary>
        public StringToUnsignedInt64Converter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out UInt64 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt64.MaxValue, out hex))
            {
                value = hex;
                return true;
            }

            return UInt64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToUnsignedInt64Converter
} // LORVIVIO.Metadata.Model.Converters
