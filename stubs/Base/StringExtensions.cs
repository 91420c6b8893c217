// Stand-in for the general framework (LORVIVIO.Base.Extensions): string helpers the parts call.
using System;
using System.Globalization;

namespace LORVIVIO.Base.Extensions
{
    /// <summary>
    /// Formatting and splitting helpers for strings.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Formats the string with the invariant culture.
        /// </summary>
        public static String FormatInvariant(this String format, params Object[] args)
        {
            return String.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// Formats the string with the current culture.
        /// </summary>
        public static String FormatCurrent(this String format, params Object[] args)
        {
            return String.Format(CultureInfo.CurrentCulture, format, args);
        }

        /// <summary>
        /// Splits the string at the separator; a null or empty string gives an empty array.
        /// </summary>
        public static String[] SafeSplit(this String value, Char separator, Boolean removeEmptyEntries)
        {
            StringSplitOptions options = removeEmptyEntries ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None;
            return String.IsNullOrEmpty(value) ? new String[0] : value.Split(new Char[] { separator }, options);
        }
    } // StringExtensions

    /// <summary>
    /// Culture-invariant conversions of numbers to strings.
    /// </summary>
    public static class NumericExtensions
    {
        /// <summary>
        /// Converts the value to a string with the invariant culture.
        /// </summary>
        public static String ToStringInvariant(this Int32 value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    } // NumericExtensions
} // LORVIVIO.Base.Extensions
