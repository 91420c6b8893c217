// Stand-in for the general framework (LORVIVIO.Editor): the message box service contracts.
using System;
using System.Windows;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Shows message boxes to the user.
    /// </summary>
    public interface IMessageBoxService
    {
        #region Methods
        /// <summary>
        /// Creates a message box with custom buttons.
        /// </summary>
        IMessageBox CreateMessageBox();

        /// <summary>
        /// Shows a message box and returns the button the user clicked.
        /// </summary>
        MessageBoxResult Show(String message, String caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None);

        /// <summary>
        /// Shows an error message with an OK button.
        /// </summary>
        void ShowStandardErrorBox(String message, String caption);
        #endregion
    } // IMessageBoxService

    /// <summary>
    /// A message box with custom buttons, each returning its own value.
    /// </summary>
    public interface IMessageBox
    {
        #region Properties
        /// <summary>
        /// Gets or sets the message shown.
        /// </summary>
        String Text { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Adds a button.
        /// </summary>
        void AddButton(String content, Int64 value, Boolean isDefault, Boolean isCancel);

        /// <summary>
        /// Shows the message box and returns the value of the button clicked.
        /// </summary>
        Int64 ShowMessageBox();
        #endregion
    } // IMessageBox
} // LORVIVIO.Editor
