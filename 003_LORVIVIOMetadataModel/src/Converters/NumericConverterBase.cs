using System;
using System.Globalization;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Base of the numeric converters: text may name a numerical constant or be "0x" hexadecimal.
    /// </summary>
    public abstract class NumericConverterBase<T> : ConverterBase<T>
    {
        #region Delegates
        /// <summary>
        /// A numeric type's TryParse method taking a style and a culture.
        /// </summary>
        protected delegate Boolean Parser(String text, NumberStyles style, IFormatProvider provider, out T value);
        #endregion

        #region Private Fields
        /// <summary>
        /// The constants that may stand for a number.
        /// </summary>
        private readonly NumericalConstants _constants;

        /// <summary>
        /// Takes the bits of a hexadecimal number; null for floating point types.
        /// </summary>
        private readonly Func<UInt64, T> _fromHex;

        /// <summary>
        /// The largest hexadecimal number allowed.
        /// </summary>
        private readonly UInt64 _hexMax;

        /// <summary>
        /// Parses decimal text.
        /// </summary>
        private readonly Parser _parse;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a floating point converter.
        /// </summary>
        protected NumericConverterBase(NumericalConstants constants, Parser parse)
            : this(constants, parse, 0, null)
        {
        }

        /// <summary>
        /// Initializes an integer converter; hexadecimal up to hexMax gives its bits through fromHex.
        /// </summary>
        protected NumericConverterBase(NumericalConstants constants, Parser parse, UInt64 hexMax, Func<UInt64, T> fromHex)
        {
            _constants = constants;
            _parse = parse;
            _hexMax = hexMax;
            _fromHex = fromHex;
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
        /// Parses trimmed text: "0x" hexadecimal for integers, else decimal.
        /// </summary>
        private Boolean TryParse(String text, out T value)
        {
            UInt64 hex;
            if (_fromHex != null
                && text.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                && UInt64.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out hex)
                && hex <= _hexMax)
            {
                value = _fromHex(hex);
                return true;
            }

            NumberStyles style = (_fromHex == null) ? NumberStyles.Float : NumberStyles.Integer;
            return _parse(text, style, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // NumericConverterBase{T}
} // LORVIVIO.Metadata.Model.Converters
