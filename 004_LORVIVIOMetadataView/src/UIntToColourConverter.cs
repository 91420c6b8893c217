using System;
using System.Globalization;
using System.Windows.Media;
using LORVIVIO.Editor.Controls.Converters;

namespace LORVIVIO.Metadata.View
{
    /// <summary>
    /// Converts between a packed ARGB unsigned integer and a colour.
    /// </summary>
    internal class UIntToColourConverter : ValueConverter<uint, Color>
    {
        /// <summary>
        /// When implemented in a derived class; converts a value.
        /// </summary>
        /// <param name="value">
        /// The value produced by the binding source.
        /// </param>
        /// <param name="param">
        /// A optional user passed down parameter.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        protected override Color Convert(uint value, Object param, CultureInfo culture)
        {
            // The value is packed as 0xAARRGGBB; each shift brings one channel into the low byte
            // and the byte cast drops the rest. For 0x80FF4010: A=0x80, R=0xFF, G=0x40, B=0x10.
            byte a = (byte)(value >> 24);
            byte r = (byte)(value >> 16);
            byte g = (byte)(value >> 8);
            byte b = (byte)(value);
            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// When implemented in a derived class; converts a value.
        /// </summary>
        /// <param name="value">
        /// The value produced by the binding source.
        /// </param>
        /// <param name="param">
        /// A optional user passed down parameter.
        /// </param>
        /// <param name="culture">
        /// The culture to use in the converter.
        /// </param>
        /// <returns>
        /// A converted value.
        /// </returns>
        protected override uint ConvertBack(Color value, Object param, CultureInfo culture)
        {
            // Inverse of Convert: each channel is widened to uint before shifting so the alpha
            // shift by 24 cannot overflow a byte. A=0x80, R=0xFF, G=0x40, B=0x10 gives back
            // 0x80FF4010.
            return (uint)value.A << 24 | (uint)value.R << 16 | (uint)value.G << 8 | value.B;
        }
    } // LORVIVIO.Metadata.View.UIntToColourConverter {Class}
} // LORVIVIO.Metadata.View {Namespace}
