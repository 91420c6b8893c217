using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt32 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt32Converter : NumericConverterBase<UInt32>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt32Converter"/> class.
        /// </summary>
        public StringToUnsignedInt32Converter(NumericalConstants constants)
            : base(constants, UInt32.TryParse, UInt32.MaxValue, hex => (UInt32)hex)
        {
        }
        #endregion
    } // StringToUnsignedInt32Converter
} // LORVIVIO.Metadata.Model.Converters
