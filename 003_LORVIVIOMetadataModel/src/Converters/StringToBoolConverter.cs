using System;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Boolean values.
    /// </summary>
    public class StringToBoolConverter : ConverterBase<Boolean>
    {
        #region Methods
        /// <summary>
        /// Parses the trimmed text.
        /// </summary>
        protected override TryResult<Boolean> Try(String value, Boolean fallback, Methods methods)
        {
            Boolean result;
            if (value != null && Boolean.TryParse(value.Trim(), out result))
            {
                return new TryResult<Boolean>(result, true);
            }

            return new TryResult<Boolean>(fallback, false);
        }
        #endregion
    } // StringToBoolConverter
} // LORVIVIO.Metadata.Model.Converters
