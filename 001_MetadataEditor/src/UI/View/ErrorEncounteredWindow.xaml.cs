using System;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Base.IO;

namespace MetadataEditor.UI.View
{
    /// <summary>
    /// Interaction logic for ErrorEncounteredWindow.xaml
    /// </summary>
    public partial class ErrorEncounteredWindow : Window
    {
        #region Event Handler
        /// <summary>
        /// Event that is raised when the user requests that a bug be sent.
        /// </summary>
        public event EventHandler BugRequested;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorEncounteredWindow" /> class.
        /// </summary>
        public ErrorEncounteredWindow()
        {
            // Builds the named parts from the XAML, so the public Message and ErrorList fields
            // stay null until this call returns.
            this.InitializeComponent();
        }
        #endregion Constructor
        #region EventHandlers
        /// <summary>
        /// Event handler for the add bug clicked event; raises the bug requested event.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="e">
        /// Information about the event that has been raised.
        /// </param>
        private void AddBugClicked(object sender, EventArgs e)
        {
            // The null check lets a click with no subscriber do nothing instead of throwing
            // NullReferenceException.
            if (this.BugRequested != null)
            {
                this.BugRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Event handler for the ok button getting pressed.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="e">
        /// Information about the event that has been raised.
        /// </param>
        private void OkClicked(object sender, EventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true. WPF throws
            // InvalidOperationException here if the window was opened with Show instead.
            this.DialogResult = true;
        }
        #endregion EventHandlers
    }
}
