using System;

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
            : base(constants, Double.TryParse)
        {
        }
        #endregion
    } // StringToDoubleConverter
} // LORVIVIO.Metadata.Model.Converters
