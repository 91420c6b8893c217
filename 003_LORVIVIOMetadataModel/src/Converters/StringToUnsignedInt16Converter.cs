using System;

namespace LORVIVIO.Metadata.Model.Converters
{
    /// <summary>
    /// Converts strings to UInt16 values; decimal, "0x" hexadecimal or a numerical constant name.
    /// </summary>
    public class StringToUnsignedInt16Converter : NumericConverterBase<UInt16>
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StringToUnsignedInt16Converter"/> class.
        /// </summary>
        public StringToUnsignedInt16Converter(NumericalConstants constants)
            : base(constants, UInt16.TryParse, UInt16.MaxValue, hex => (UInt16)hex)
        {
        }
        #endregion
    } // StringToUnsignedInt16Converter
} // LORVIVIO.Metadata.Model.Converters
