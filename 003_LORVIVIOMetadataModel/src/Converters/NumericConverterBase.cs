using System;
using System.Globalization;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Base of the numeric converters: the text may be the name of a numerical constant, and
    /// integers may be written in hexadecimal with a "0x" prefix.
    /// </summary>
    public abstract class NumericConverterBase<T> : ConverterBase<T>
    {
        #region Private Fields
        /// <summary>
        /// The constants that may stand for a number.
        /// </summary>
        private readonly NumericalConstants _constants;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the converter.
        /// </summary>
        protected NumericConverterBase(NumericalConstants constants)
        {
            _constants = constants;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Converts the text, or the value of the constant it names, with the invariant culture.
        /// </summary>
        protected override TryResult<T> Try(String value, T fallback, Methods methods)
        {
            String text = (_constants == null) ? value : _constants.Resolve(value);
            T result;
            if (text != null && this.TryParse(text.Trim(), out result))
            {
                return new TryResult<T>(result, true);
            }

            return new TryResult<T>(fallback, false);
        }

        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected abstract Boolean TryParse(String text, out T value);

        /// <summary>
        /// Parses "0x" hexadecimal text no larger than max; signed types pass their unsigned
        /// maximum and take the bits.
        /// </summary>
        protected static Boolean TryParseHex(String text, UInt64 max, out UInt64 value)
        {
            value = 0;
            return text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && UInt64.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value)
                && value <= max;
        }
        #endregion
    } // NumericConverterBase{T}
} // LORVIVIO.Metadata.Model.Converters
