/*
 * Lets the user change where the metadata definitions are loaded from, through a modal options
 * dialog. Execute records the current root from the structure dictionary. It then shows the dialog
 * with a view model seeded from the project's default branch and that root. Only if the dialog is
 * accepted with a different root is the new root stored on the dictionary, after which the user is
 * asked through the message service whether to reload definitions now.
 */
using System;
using System.IO;
using System.Windows;
using MetadataEditor.AddIn;
using MetadataEditor.AddIn.DefinitionEditor.ViewModel;
using MetadataEditor.UI.View;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Editor;
using Workbench.AddIn;
using Workbench.AddIn.Commands;
using Workbench.AddIn.Services;

namespace MetadataEditor.UI
{
    /// <summary>
    /// Metadata edit options.
    /// </summary>
    [ExportExtension("701CE379-9BC9-4392-A73F-CE4041452AE6", typeof(IWorkbenchCommand))]
    class MetadataOptionsMenuItem : WorkbenchMenuItemBase
    {
        #region Constants
        /// <summary>
        /// The guid for this menu item.
        /// </summary>
        public static readonly Guid GUID = new Guid("5B516E9F-BD3A-4E24-B73B-9495E3DFBAB5");
        #endregion // Constants

        #region MEF Imports
        /// <summary>
        /// Object used to relay messages to the message window.
        /// </summary>
        [ImportExtension("575829DF-214E-4A32-9D09-2B2D5D783678")]
        private IMessageService MessageService { get; set; }

        /// <summary>
        /// The configuration object; this is needed to get hold of the defaults.
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436")]
        private IConfigurationService ConfigService { get; set; }

        /// <summary>
        /// Structure dictionary object for refreshing definitions.
        /// </summary>
        [ImportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
        private Lazy<IStructureDictionary> StructureDictionary { get; set; }
        #endregion // MEF Imports

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MetadataOptionsMenuItem()
        {
            this.Header = "_Set Definition Directory";
            this.ID = GUID;
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            // The root is captured before the dialog opens so the comparison afterwards can tell
            // whether the user picked a new location; reading Value also resolves the lazily
            // imported dictionary.
            string definitionRoot = String.Copy(this.StructureDictionary.Value.DefinitionRootLocation);

            MetadataOptions window = new MetadataOptions();
            MetadataOptionsViewModel viewModel = new MetadataOptionsViewModel(
                this.ConfigService.Config.Project.DefaultBranch,
                this.StructureDictionary.Value.DefinitionRootLocation,
                window);
            window.Owner = Application.Current.MainWindow;
            window.DataContext = viewModel;

            // ShowDialog returns a nullable bool, and only an explicit true counts as accepted, so
            // closing or cancelling (false or null) leaves everything unchanged.
            bool? result = window.ShowDialog();
            // For example, accepting with the root still equal to the recorded value skips both
            // the update and the refresh prompt.
            if (result == true && (definitionRoot != viewModel.DefinitionRootLocation))
            {
                this.StructureDictionary.Value.SetDefinitionRootLocation(viewModel.DefinitionRootLocation);
                MessageBoxResult response = this.MessageService.Show(
                    "Do you want to refresh the metadata definitions now that the root location has changed?",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Question);

                // Answering No keeps the new root stored but leaves the loaded definitions as they
                // are until a later refresh.
                if (response == MessageBoxResult.Yes)
                {
                    this.StructureDictionary.Value.RefreshDefinitions();
                }
            }
        }
    } // MetadataOptionsMenuItem
} // UI namespace
