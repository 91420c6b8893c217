using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// The icons of the project explorer and project commands.
    /// </summary>
    public static class ProjectIcons
    {
        #region Properties
        /// <summary>
        /// Gets the add existing item icon.
        /// </summary>
        public static BitmapSource AddExistingItem { get; } = CreateBlank();

        /// <summary>
        /// Gets the add new item icon.
        /// </summary>
        public static BitmapSource AddNewItem { get; } = CreateBlank();

        /// <summary>
        /// Gets the build collection icon.
        /// </summary>
        public static BitmapSource BuildCollection { get; } = CreateBlank();

        /// <summary>
        /// Gets the build selection icon.
        /// </summary>
        public static BitmapSource BuildSelection { get; } = CreateBlank();

        /// <summary>
        /// Gets the dynamic folder icon.
        /// </summary>
        public static BitmapSource DynamicFolder { get; } = CreateBlank();

        /// <summary>
        /// Gets the expanded dynamic folder icon.
        /// </summary>
        public static BitmapSource DynamicOpenedFolder { get; } = CreateBlank();

        /// <summary>
        /// Gets the file icon.
        /// </summary>
        public static BitmapSource File { get; } = CreateBlank();

        /// <summary>
        /// Gets the folder icon.
        /// </summary>
        public static BitmapSource Folder { get; } = CreateBlank();

        /// <summary>
        /// Gets the collection icon.
        /// </summary>
        public static BitmapSource GenericProjectCollection { get; } = CreateBlank();

        /// <summary>
        /// Gets the open collection icon.
        /// </summary>
        public static BitmapSource GenericOpenProjectCollection { get; } = CreateBlank();

        /// <summary>
        /// Gets the locate in explorer icon.
        /// </summary>
        public static BitmapSource LocateInExplorer { get; } = CreateBlank();

        /// <summary>
        /// Gets the new folder icon.
        /// </summary>
        public static BitmapSource NewFolder { get; } = CreateBlank();

        /// <summary>
        /// Gets the expanded folder icon.
        /// </summary>
        public static BitmapSource OpenedFolder { get; } = CreateBlank();

        /// <summary>
        /// Gets the open file icon.
        /// </summary>
        public static BitmapSource OpenFile { get; } = CreateBlank();
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates a frozen, fully transparent 16x16 Bgra32 image.
        /// </summary>
        private static BitmapSource CreateBlank()
        {
            const int size = 16;
            BitmapSource image = BitmapSource.Create(size, size, 96.0, 96.0, PixelFormats.Bgra32, null, new byte[size * size * 4], size * 4);
            image.Freeze();
            return image;
        }
        #endregion // Methods
    } // ProjectIcons
} // LORVIVIO.Project.ViewModel
