using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Int32 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToInt32Converter : NumericConverterBase<Int32>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToInt32Converter"/> class.
        /// </summary>
        public StringToInt32Converter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Int32 value)
        {
            UInt64 hex;
            if (TryParseHex(text, UInt32.MaxValue, out hex))
            {
                value = unchecked((Int32)hex);
                return true;
            }

            return Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToInt32Converter
} // LORVIVIO.Metadata.Model.Converters
