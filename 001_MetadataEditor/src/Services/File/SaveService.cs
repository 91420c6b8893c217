/*
 * Saves metadata models for the workbench. Save accepts only IMetaFile models and refuses when any
 * existing internal file of the model is read-only. It then serialises the model to the given
 * filename, logging any exception and returning false. SupportedContent gathers the content
 * identifiers of every registered proxy plus the default one. CanExecuteSaveAs uses the layout
 * manager's active content to allow Save As only for a single metadata file with no internal
 * files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using MetadataEditor.AddIn;
using MetadataEditor.AddIn.View;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model;
using Workbench.AddIn.Services.File;
using Workbench.AddIn.UI.Layout;

namespace MetadataEditor.Services.File
{
    #region Export
    [Workbench.AddIn.ExportExtension("4D4B0ED4-BA76-43E2-A3C9-EAF47E701CCD", typeof(ISaveService))]
    #endregion // Export;

    /// <summary>
    /// Save files workbench service.
    /// </summary>
    internal class SaveService : ISaveService
    {
        private readonly Guid GUID = new Guid("1166F090-9DE9-4251-9104-0835FDC15037");

        #region MEF Imports
        [Workbench.AddIn.ImportManyExtension("4821CB2C-8E97-4152-B9BB-E1A78275DBFE", typeof(IMetadataDocumentProxy))]
        private List<IMetadataDocumentProxy> MetadataDocuments { get; set; }

        /// <summary>
        /// Acquire the layout manager service from the framework.
        /// </summary>
        [Workbench.AddIn.ImportExtension("186B9586-B392-4706-A125-FF9196544A41", typeof(ILayoutManager))]
        private ILayoutManager LayoutManager { get; set; }

        [Workbench.AddIn.ImportExtension("2A3BF883-38F1-438C-ABE4-E93A75BAE13F", typeof(IMetadataDocumentProxy))]
        private Lazy<IMetadataDocumentProxy> DefaultMetadataDocument { get; set; }

        [Workbench.AddIn.ImportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
        private Lazy<IStructureDictionary> Structures { get; set; }
        #endregion // MEF Imports

        #region IService Methods
        /// <summary>
        /// UI dialog's GUID.
        /// </summary>
        public Guid ID
        {
            get { return (GUID); }
        }
        #endregion // IService Methods

        #region ISaveService Methods
        public string Filter
        {
            get { return (MetadataEditor.Properties.Settings.Default.MetadataFileFilter); }
        }

        public int DefaultFilterIndex
        {
            get { return (MetadataEditor.Properties.Settings.Default.MetadataFileFilterIndex); }
        }

        /// <summary>
        /// The file types this save service support.
        /// </summary>
        public Guid[] SupportedContent
        {
            get
            {
                // Built anew on each read. Identifiers that several proxies share appear more than
                // once.
                List<Guid> guids = new List<Guid>();
                foreach (IMetadataDocumentProxy proxy in this.MetadataDocuments)
                {
                    guids.AddRange(proxy.SupportedContent);
                }
                // The default proxy's identifiers come last. Reading Value creates the default
                // proxy on first use.
                guids.AddRange(DefaultMetadataDocument.Value.SupportedContent);
                return guids.ToArray();
            }
        }
        #endregion // ISaveService Methods

        #region SaveAs CanExecute
        /// <summary>
        /// Predicate to determine if we can execute Save command.
        /// </summary>
        /// <returns>True if we can execute; false otherwise.</returns>
        public bool CanExecuteSave()
        {
            // Save is always enabled. Models that cannot be saved are rejected inside Save.
            return (true);
        }

        /// <summary>
        /// Predicate to determine if we can execute SaveAs command.
        /// </summary>
        /// <returns>True if we can execute; false otherwise.</returns>
        public bool CanExecuteSaveAs()
        {
            // Save As is refused when nothing is active, when the model is not an IMetaFile, when
            // it merges several files, or when it has internal files.
            IContentBase activeContent = LayoutManager.GetActiveContent();
            if (activeContent != null && activeContent.SaveModel is IMetaFile)
            {
                if (activeContent.SaveModel is MultiMetaFiles)
                {
                    return false;
                }

                return !((activeContent.SaveModel as IMetaFile).HasInternalFiles);
            }

            return false;
        }
        #endregion // SaveAs CanExecute

        #region ISaveService Save Methods
        /// <summary>
        /// Save a model.
        /// </summary>
        /// <param name="saveModel">Model to save.</param>
        /// <param name="filename">Filename to save to.</param>
        /// <param name="filterIndex"></param>
        /// <param name="setPathToSavePath">Marked true if filename updated during save.</param>
        /// <returns>True if successful; false otherwise.</returns>
        public bool Save(LORVIVIO.Base.Editor.IModel saveModel, String filename, int filterIndex, ref bool setPathToSavePath)
        {
            // Models that are not IMetaFile are rejected with false and no message.
            if (!(saveModel is IMetaFile))
            {
                return false;
            }

            // Every internal file is checked before anything is written, so one read-only file
            // stops the save with nothing written. Internal files that do not exist do not block
            // it.
            foreach (String internalFilePath in (saveModel as IMetaFile).GetInternalFilenames)
            {
                FileInfo internalFile = new FileInfo(internalFilePath);
                if (internalFile.Exists == true && internalFile.Attributes.HasFlag(FileAttributes.ReadOnly) == true)
                {
                    String textMessage = String.Format("Unable to save '{0}' due to the following internal file being marked as read-only:\n", filename);
                    textMessage += internalFilePath;
                    MessageBox.Show(textMessage, "Error Saving!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }

            // Exceptions from Serialise are logged and turned into false rather than passed on.
            // setPathToSavePath is left unchanged on every path.
            bool success = true;
            try
            {
                if (saveModel as IMetaFile != null)
                {
                    (saveModel as IMetaFile).Serialise(filename);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                LORVIVIO.Base.Logging.Log.Log__Exception(e, "Exception during Metadata SaveService");
                success = false;
            }

            return success;
        }
        #endregion // ISaveService Save Methods
    }
} // MetadataEditor.Services.File namespace
