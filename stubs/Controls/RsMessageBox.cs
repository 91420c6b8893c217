// Stand-in for the general framework (LORVIVIO.Editor.Controls): message box shown over the active window.
using System;
using System.Windows;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// Shows the standard message box over the application's active window.
    /// </summary>
    public static class RsMessageBox
    {
        #region Properties
        /// <summary>
        /// Gets the application's active window (or else its main window); null when there is none.
        /// </summary>
        internal static Window ActiveWindow
        {
            get
            {
                Application application = Application.Current;
                if (application == null)
                {
                    return null;
                }

                foreach (Window window in application.Windows)
                {
                    if (window.IsActive)
                    {
                        return window;
                    }
                }

                Window main = application.MainWindow;
                return main != null && main.IsVisible ? main : null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows a message box; a null caption shows the main window's title.
        /// </summary>
        public static MessageBoxResult Show(String text, String caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(text, caption, button, icon, MessageBoxResult.None);
        }

        /// <summary>
        /// Shows a message box with the specified default button; a null caption shows the main window's title.
        /// </summary>
        public static MessageBoxResult Show(String text, String caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            caption = caption ?? DefaultCaption;
            Window owner = ActiveWindow;
            if (owner == null)
            {
                return MessageBox.Show(text, caption, button, icon, defaultResult);
            }

            return MessageBox.Show(owner, text, caption, button, icon, defaultResult);
        }

        /// <summary>
        /// Gets the caption used when none is given: the main window's title.
        /// </summary>
        internal static String DefaultCaption
        {
            get
            {
                Application application = Application.Current;
                Window main = application == null ? null : application.MainWindow;
                return main == null ? String.Empty : main.Title;
            }
        }
        #endregion
    } // RsMessageBox
} // LORVIVIO.Editor.Controls
