namespace MetadataEditor.UI.View
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for MetadataOptions.xaml
    /// </summary>
    public partial class MetadataOptions : Window
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataOptions" /> class.
        /// </summary>
        public MetadataOptions()
        {
            // MetadataOptionsViewModel closes this window by setting its DialogResult, so it has
            // to be opened with ShowDialog.
            this.InitializeComponent();
        }
        #endregion
    }
}
