// Stand-in for the general framework (LORVIVIO.Editor.Controls): dialog window with its own OK and Cancel buttons.
using System;
using System.Windows;
using System.Windows.Input;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A dialog window whose template (Themes/Generic.xaml) adds OK and Cancel buttons below the content.
    /// </summary>
    public class RsWindow : Window
    {
        #region Fields
        /// <summary>
        /// The command of the OK button.
        /// </summary>
        public static readonly RoutedCommand ConfirmDialogCommand =
            new RoutedCommand("ConfirmDialog", typeof(RsWindow));
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises static members of the <see cref="RsWindow"/> class.
        /// </summary>
        static RsWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RsWindow),
                new FrameworkPropertyMetadata(typeof(RsWindow)));
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="RsWindow"/> class.
        /// </summary>
        public RsWindow()
        {
            this.CommandBindings.Add(
                new CommandBinding(
                    ConfirmDialogCommand,
                    (s, e) =>
                    {
                        e.Handled = true;
                        this.ConfirmDialog(new ExecuteCommandData(e.Parameter));
                    },
                    (s, e) =>
                    {
                        e.Handled = true;
                        e.CanExecute = this.CanConfirmDialog(new CanExecuteCommandData(e.Parameter));
                    }));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines whether the dialog can be confirmed.
        /// </summary>
        protected virtual bool CanConfirmDialog(CanExecuteCommandData e)
        {
            return true;
        }

        /// <summary>
        /// Confirms the dialog; closes it with a true result unless overridden.
        /// </summary>
        protected virtual void ConfirmDialog(ExecuteCommandData e)
        {
            this.DialogResult = true;
        }
        #endregion
    } // RsWindow
} // LORVIVIO.Editor.Controls
