using System;
using System.Globalization;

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
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out SByte value)
        {
            UInt64 hex;
            if (TryParseHex(text, Byte.MaxValue, out hex))
            {
                value = unchecked((SByte)hex);
                return true;
            }

            return SByte.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToInt8Converter
} // LORVIVIO.Metadata.Model.Converters
