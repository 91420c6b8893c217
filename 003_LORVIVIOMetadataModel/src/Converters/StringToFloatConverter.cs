using System;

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
            : base(constants, Single.TryParse)
        {
        }
        #endregion
    } // StringToFloatConverter
} // LORVIVIO.Metadata.Model.Converters
