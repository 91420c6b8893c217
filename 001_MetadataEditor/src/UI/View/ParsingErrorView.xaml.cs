namespace MetadataEditor.UI.View
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for ParsingErrorView.xaml
    /// </summary>
    public partial class ParsingErrorView : Window
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ParsingErrorView" /> class.
        /// </summary>
        public ParsingErrorView()
        {
            // The static helpers in ParsingErrorViewModel open this window modelessly with Show.
            this.InitializeComponent();
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Closes the window when the close button has been clicked.
        /// </summary>
        /// <param name="sender">
        /// The object that raised this event.
        /// </param>
        /// <param name="e">
        /// Information about the event that has been raised.
        /// </param>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Close is used rather than DialogResult, since setting DialogResult on a window
            // opened with Show throws.
            this.Close();
        }
        #endregion
    }
}
