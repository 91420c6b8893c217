using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Int64 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt64Converter : NumericConverterBase<Int64>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt64Converter"/> class.
        /// </summary>
        public StringToInt64Converter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Int64 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt64.MaxValue, out hex))
            {
                value = unchecked((Int64)hex);
                return true;
            }

            return Int64.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToInt64Converter
} // LORVIVIO.Metadata.Model.Converters
