using System;
using System.IO;
using System.Windows;
using Ionic.Zip;
using MetadataEditor.UI.View;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Logging;
using Workbench.AddIn;
using Workbench.AddIn.Host;
using Workbench.AddIn.Commands;
using Workbench.AddIn.Services;

namespace MetadataEditor.UI
{
    /// <summary>
    /// Clear preview folder action.
    /// </summary>
    [ExportExtension("701CE379-9BC9-4392-A73F-CE4041452AE6", typeof(IWorkbenchCommand))]
    class MetadataClearPreviewFolderMenuItem : WorkbenchMenuItemBase
    {
        #region Constants
        /// <summary>
        /// The guid for this menu item.
        /// </summary>
        public static readonly Guid GUID = new Guid("DA5058B5-B6CC-4EBF-BB65-38D18D6FA22E");
        #endregion // Constants

        #region MEF Imports
        /// <summary>
        /// Editor config object.
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436", typeof(IConfigurationService))]
        private IConfigurationService Config { get; set; }
        #endregion // MEF Imports

        public MetadataClearPreviewFolderMenuItem()
        {
            this.Header = "_Clear Preview Folder";
            this.ID = GUID;
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        /// <summary>
        /// Deletes the preview directory and everything inside it, and does not recreate the
        /// folder.
        /// </summary>
        public override void Execute(object parameter)
        {
            try
            {
                // Any failure, such as the folder being missing or a file being locked, is shown
                // to the user; a partial delete is possible.
                Directory.Delete(this.Config.GameConfig.PreviewDir, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Unable to clear the preview folder", MessageBoxButton.OK, MessageBoxImage.Error);
            }
           
        }
    } // MetadataClearPreviewFolderMenuItem
} // UI namespace
