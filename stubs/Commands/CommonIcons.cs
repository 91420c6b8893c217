// Stand-in for the general framework (LORVIVIO.Editor): the shared command icons, as blank placeholders.
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The icons shared by the commands and views: frozen blank placeholders.
    /// </summary>
    public static class CommonIcons
    {
        #region Properties
        /// <summary>
        /// Gets the arrow down icon.
        /// </summary>
        public static BitmapSource ArrowDown { get; } = CreateBlank(16, 16);

        /// <summary>
        /// Gets the arrow up icon.
        /// </summary>
        public static BitmapSource ArrowUp { get; } = CreateBlank(16, 16);

        /// <summary>
        /// Gets the close icon.
        /// </summary>
        public static BitmapSource Close { get; } = CreateBlank(16, 16);

        /// <summary>
        /// Gets the copy icon.
        /// </summary>
        public static BitmapSource Copy { get; } = CreateBlank(16, 16);

        /// <summary>
        /// Gets the lock icon.
        /// </summary>
        public static BitmapSource Lock { get; } = CreateBlank(16, 16);

        /// <summary>
        /// Gets the refresh icon.
        /// </summary>
        public static BitmapSource Refresh { get; } = CreateBlank(16, 16);
        #endregion

        #region Methods
        /// <summary>
        /// Creates a frozen, fully transparent 32-bit (Bgra32) image of the specified size.
        /// </summary>
        internal static BitmapSource CreateBlank(Int32 width, Int32 height)
        {
            Int32 stride = width * 4;
            BitmapSource image = BitmapSource.Create(width, height, 96.0, 96.0, PixelFormats.Bgra32, null, new Byte[stride * height], stride);
            image.Freeze();
            return image;
        }
        #endregion
    } // CommonIcons
} // LORVIVIO.Editor
