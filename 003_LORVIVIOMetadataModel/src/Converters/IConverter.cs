using System;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to values of T.
    /// </summary>
    public interface IConverter<T>
    {
        #region Methods
        /// <summary>
        /// Converts a value, giving the fallback when it does not convert.
        /// </summary>
        T Convert(String value, T fallback, Methods methods);

        /// <summary>
        /// Converts a comma list of exactly count values, or one value for all of them.
        /// </summary>
        T[] Convert(String value, int count, T fallback, Methods methods);

        /// <summary>
        /// Tries to convert a value.
        /// </summary>
        TryResult<T> TryConvert(String value, T fallback, Methods methods);

        /// <summary>
        /// Tries to convert a comma list of exactly count values, or one value for all of them.
        /// </summary>
        TryResult<T[]> TryConvert(String value, int count, T fallback, Methods methods);
        #endregion
    } // IConverter{T}
} // LORVIVIO.Metadata.Model.Converters
