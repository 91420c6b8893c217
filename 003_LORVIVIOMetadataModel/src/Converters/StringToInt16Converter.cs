using System;
using System.Globalization;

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
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Int16 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt16.MaxValue, out hex))
            {
                value = unchecked((Int16)hex);
                return true;
            }

            return Int16.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToInt16Converter
} // LORVIVIO.Metadata.Model.Converters
