using System;
using LORVIVIO.Editor;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Guid values.
    /// </summary>
    public class StringToGuidConverter : ConverterBase<Guid>
    {
        #region Methods
        /// <summary>
        /// Parses the trimmed text.
        /// </summary>
        protected override TryResult<Guid> Try(String value, Guid fallback, Methods methods)
        {
            Guid result;
            if (value != null && Guid.TryParse(value.Trim(), out result))
            {
                return new TryResult<Guid>(result, true);
            }

            return new TryResult<Guid>(fallback, false);
        }
        #endregion
    } // StringToGuidConverter
} // LORVIVIO.Metadata.Model.Converters
