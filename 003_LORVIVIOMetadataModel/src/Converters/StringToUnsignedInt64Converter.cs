using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt64 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt64Converter : NumericConverterBase<UInt64>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt64Converter"/> class.
        /// </summary>
        public StringToUnsignedInt64Converter(NumericalConstants constants)
            : base(constants, UInt64.TryParse, UInt64.MaxValue, hex => hex)
        {
        }
        #endregion
    } // StringToUnsignedInt64Converter
} // LORVIVIO.Metadata.Model.Converters
