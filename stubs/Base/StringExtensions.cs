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
    } // StringExtensions
} // LORVIVIO.Base.Extensions
