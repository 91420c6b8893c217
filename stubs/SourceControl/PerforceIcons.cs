// Stand-in for the general framework (LORVIVIO.Editor.Controls.Perforce): the version control icons, as blank placeholders.
using System;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Editor.Controls.Perforce
{
    /// <summary>
    /// The overlay and state icons of the version control state: frozen blank placeholders.
    /// </summary>
    public static class PerforceIcons
    {
        #region Properties
        /// <summary>
        /// Gets the overlay of a file whose workspace revision is the latest.
        /// </summary>
        public static BitmapSource GotLatestOverlay { get; } = CommonIcons.CreateBlank(16, 16);

        /// <summary>
        /// Gets the overlay of a file whose workspace revision is not the latest.
        /// </summary>
        public static BitmapSource NotLatestOverlay { get; } = CommonIcons.CreateBlank(16, 16);

        /// <summary>
        /// Gets the state icon of a file checked out for editing.
        /// </summary>
        public static BitmapSource CheckedOutState { get; } = CommonIcons.CreateBlank(7, 16);

        /// <summary>
        /// Gets the state icon of a file marked for add.
        /// </summary>
        public static BitmapSource AddState { get; } = CommonIcons.CreateBlank(7, 16);
        #endregion
    } // PerforceIcons
} // LORVIVIO.Editor.Controls.Perforce
