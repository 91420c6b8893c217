using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt32 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt32Converter : NumericConverterBase<UInt32>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt32Converter"/> class.
        /// </summary>
        public StringToUnsignedInt32Converter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out UInt32 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt32.MaxValue, out hex))
            {
                value = (UInt32)hex;
                return true;
            }

            return UInt32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToUnsignedInt32Converter
} // LORVIVIO.Metadata.Model.Converters
