using System;
using System.Collections;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Project.View.Resources;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.View.Dialogs
{
    /// <summary>
    /// The layout shared by the add selector windows: definitions, name, location and collection option.
    /// </summary>
    public partial class SelectorWindow : RsWindow
    {
        #region Fields
        /// <summary>
        /// The history id of the location folder picker.
        /// </summary>
        private static readonly Guid _browseHistoryId = new Guid("6C0F5D4E-2B7A-4E61-9A3C-58D1E0B2F417");

        /// <summary>
        /// The name last filled in from a selected definition.
        /// </summary>
        private String _defaultName;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="SelectorWindow"/> class.
        /// </summary>
        protected SelectorWindow()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Hides the choice between a stand-alone project and one added to the collection.
        /// </summary>
        public void MakeCollectionOptionsInvisible()
        {
            CollectionOptionsPanel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Lists the definitions to choose from and selects the first.
        /// </summary>
        protected void SetDefinitions(IEnumerable definitions)
        {
            TemplateListBox.ItemsSource = definitions;
            TemplateListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The dialog can be confirmed once a definition is chosen and the name and location are valid.
        /// </summary>
        protected override bool CanConfirmDialog(CanExecuteCommandData e)
        {
            String name = NameValueTextBox.Text;
            String location = LocationValueTextBox.Text;
            return TemplateListBox.SelectedItem != null
                && !String.IsNullOrWhiteSpace(name) && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && !String.IsNullOrWhiteSpace(location) && location.IndexOfAny(Path.GetInvalidPathChars()) < 0;
        }

        /// <summary>
        /// Lets the user pick the location folder.
        /// </summary>
        private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
        {
            RsSelectFolderDialog dialog = new RsSelectFolderDialog(_browseHistoryId);
            dialog.Title = SelectorWindowResources.BrowseItemLocationTitle;
            if (dialog.ShowDialog() == true)
            {
                LocationValueTextBox.Text = Path.GetFullPath(dialog.FileName);
            }
        }

        /// <summary>
        /// Fills in the selected definition's default name unless the user has typed one.
        /// </summary>
        private void OnTemplateSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IDefinition definition = TemplateListBox.SelectedItem as IDefinition;
            if (definition != null && (NameValueTextBox.Text.Length == 0 || NameValueTextBox.Text == _defaultName))
            {
                _defaultName = definition.DefaultName;
                NameValueTextBox.Text = _defaultName;
            }
        }
        #endregion
    } // SelectorWindow
} // LORVIVIO.Project.View.Dialogs
