// Stand-in for the general framework (LORVIVIO.Editor): the default message box service.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor.Controls;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Shows the standard WPF message box, and simple dialogs for message boxes with custom buttons.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        #region Methods
        /// <summary>
        /// Creates a message box with custom buttons.
        /// </summary>
        public IMessageBox CreateMessageBox()
        {
            return new CustomMessageBox();
        }

        /// <summary>
        /// Shows a message box and returns the button the user clicked.
        /// </summary>
        public MessageBoxResult Show(String message, String caption = null, MessageBoxButton button = MessageBoxButton.OK, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.None)
        {
            return RsMessageBox.Show(message, caption, button, image, defaultResult);
        }

        /// <summary>
        /// Shows an error message with an OK button.
        /// </summary>
        public void ShowStandardErrorBox(String message, String caption)
        {
            RsMessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion

        #region Classes
        /// <summary>
        /// A message box with custom buttons, each returning its own value.
        /// </summary>
        private class CustomMessageBox : IMessageBox
        {
            #region Private Fields
            /// <summary>
            /// The buttons added, in order.
            /// </summary>
            private readonly List<Button> _buttons = new List<Button>();
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets the message shown.
            /// </summary>
            public String Text { get; set; }
            #endregion

            #region Methods
            /// <summary>
            /// Adds a button.
            /// </summary>
            public void AddButton(String content, Int64 value, Boolean isDefault, Boolean isCancel)
            {
                Button button = new Button
                {
                    Content = content,
                    Tag = value,
                    IsDefault = isDefault,
                    IsCancel = isCancel,
                    MinWidth = 75,
                    Margin = new Thickness(8, 0, 0, 0),
                    Padding = new Thickness(6, 1, 6, 1),
                };
                _buttons.Add(button);
            }

            /// <summary>
            /// Shows the box; returns the clicked button's value (on close, the cancel button's or 0).
            /// </summary>
            public Int64 ShowMessageBox()
            {
                Int64 result = 0;
                Window window = new Window
                {
                    Title = RsMessageBox.DefaultCaption,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Owner = RsMessageBox.ActiveWindow,
                };

                StackPanel buttonPanel = new StackPanel
                {
                    Orientation = Orientation.Horizontal,
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Margin = new Thickness(12),
                };
                foreach (Button button in _buttons)
                {
                    if (button.IsCancel)
                    {
                        result = (Int64)button.Tag;
                    }

                    button.Click += (s, e) =>
                    {
                        result = (Int64)((Button)s).Tag;
                        window.DialogResult = true;
                    };
                    buttonPanel.Children.Add(button);
                }

                DockPanel content = new DockPanel();
                DockPanel.SetDock(buttonPanel, Dock.Bottom);
                content.Children.Add(buttonPanel);
                content.Children.Add(new TextBlock
                {
                    Text = this.Text,
                    TextWrapping = TextWrapping.Wrap,
                    MaxWidth = 500,
                    Margin = new Thickness(12, 12, 12, 0),
                });
                window.Content = content;
                window.ShowDialog();
                return result;
            }
            #endregion
        } // CustomMessageBox
        #endregion
    } // MessageBoxService
} // LORVIVIO.Editor
