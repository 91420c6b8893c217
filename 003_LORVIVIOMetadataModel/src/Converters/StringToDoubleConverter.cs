using System;
using System.Globalization;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to Double values; a number or a numerical constant name.
    /// </summary>
    public class StringToDoubleConverter : NumericConverterBase<Double>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToDoubleConverter"/> class.
        /// </summary>
        public StringToDoubleConverter(NumericalConstants constants)
            : base(constants)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Parses trimmed text.
        /// </summary>
        protected override Boolean TryParse(String text, out Double value)
        {
            return Double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
        #endregion
    } // StringToDoubleConverter
} // LORVIVIO.Metadata.Model.Converters
