using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Single values; a number or a numerical constant name.
    /// </summary>
    public class StringToFloatConverter : NumericConverterBase<Single>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToFloatConverter"/> class.
        /// </summary>
        public StringToFloatConverter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Single value)
        {
            return Single.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToFloatConverter
} // LORVIVIO.Metadata.Model.Converters
