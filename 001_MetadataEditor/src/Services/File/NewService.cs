/*
 * Creates new metadata documents in two steps that must run in order. PreNew lets the user pick a
 * structure from the loaded dictionary, and New turns that pick into a document. New first tries
 * each imported proxy whose supported types contain the structure's data type, then falls back to
 * the default proxy when no matching proxy set a document. A created document gets the given
 * filename as its title and is marked modified and writable. The class is exported under two
 * extension IDs for INewService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Workbench.AddIn;
using Workbench.AddIn.Services;
using Workbench.AddIn.Services.File;
using Workbench.AddIn.UI.Layout;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Configuration;
using MetadataEditor.AddIn;
using MetadataEditor.AddIn.View;
using LORVIVIO.Metadata.Data.Definitions;
using MetadataEditor.UI.View;
using MetadataEditor.AddIn.DefinitionEditor.ViewModel;
using MetadataEditor.Properties;


namespace MetadataEditor.Services.File
{
    /// <summary>
    /// Service that creates new metadata documents.
    /// </summary>
    [ExportExtension("76EF39C1-D90A-4339-8FAC-BE442C41B68D", typeof(INewService))]
    [ExportExtension("DBC17D93-1CE5-495F-8B91-A250C143761C", typeof(INewService))]
    internal class NewService : INewService
    {
        #region Properties and associated member variables
        /// <summary>
        /// Gets or sets the document proxies for the new metadata documents.
        /// </summary>
        [ImportManyExtension("4821CB2C-8E97-4152-B9BB-E1A78275DBFE", typeof(IMetadataDocumentProxy))]
        private List<IMetadataDocumentProxy> MetadataDocuments { get; set; }

        /// <summary>
        /// Proxy used by New when no proxy from MetadataDocuments has set a document.
        /// </summary>
        [ImportExtension("2A3BF883-38F1-438C-ABE4-E93A75BAE13F", typeof(IMetadataDocumentProxy))]
        private Lazy<IMetadataDocumentProxy> DefaultMetadataDocument { get; set; }

        /// <summary>
        /// Gets or sets the structure dictionary for the new metadata documents.
        /// </summary>
        [ImportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
        private Lazy<IStructureDictionary> Structures { get; set; }
        #endregion

        #region INewService Members
        public Guid ID
        {
            get { return GUID; }
        }

        /// <summary>
        /// Fixed identity returned by ID; changing it changes how the service is identified to
        /// callers of ID.
        /// </summary>
        private readonly Guid GUID = new Guid("E0BBD5ED-F876-466B-9D02-1A30F134395B");

        public String Header
        {
            // The menu header text comes from the application settings, not from code.
            get { return Settings.Default.MetadataFileNewHeader; }
        }

        public Bitmap Image
        {
            get { return Resources.Images.NEW; }
        }

        public KeyGesture KeyGesture
        {
            // Ctrl+N. A new KeyGesture is built on each read.
            get { return new KeyGesture(System.Windows.Input.Key.N, ModifierKeys.Control); }
        }
        #endregion // INewService Members

        public NewService()
        {
        }

        /// <summary>
        /// The chosen structure is handed back through param, which New later expects to be a
        /// StructureViewModel.
        /// </summary>
        public bool PreNew(out object param)
        {
            // The dialog is built with an empty first argument over the shared structure
            // dictionary, so it lists the structures loaded by that import.
            DefinitionWindow window = new DefinitionWindow("", Structures.Value);
            window.Owner = Application.Current.MainWindow;
            Nullable<bool> result = window.ShowDialog();
            param = window.SelectedStructure;
            // Returns true only when the dialog reports true and a structure was actually
            // selected. A cancelled dialog or a missing selection returns false.
            return (result.Value && null != param);
        }

        public bool New(out IDocumentBase document, out IModel model, string filename, object param)
        {
            document = null;
            model = null;

            // The DataType of the selected structure's model decides which proxies are asked. For
            // example, type "X" is only tried on proxies whose SupportedMetadataTypes contains
            // "X".
            string type = (param as StructureViewModel).Model.DataType;
            bool success = false;
            // Proxies are tried in import order, and the first one that reports success wins and
            // returns at once.
            foreach (IMetadataDocumentProxy proxy in this.MetadataDocuments)
            {
                List<String> types = new List<String>(proxy.SupportedMetadataTypes);
                if (types.Contains(type))
                {
                    // The proxy fills document and model by ref. It receives both the chosen
                    // structure and the full structure dictionary.
                    success = proxy.CreateNewDocument(ref document, ref model, (param as StructureViewModel).Model, Structures.Value.Structures);
                    if (success)
                    {
                        document.Title = filename;
                        document.IsModified = true;
                        document.IsReadOnly = false;
                        return (true);
                    }
                }
            }

            // The fallback runs only if document is still null. If a matching proxy failed but
            // left a document set, the fallback is skipped and the check below returns false.
            if (document == null)
            {
                success = DefaultMetadataDocument.Value.CreateNewDocument(ref document, ref model, (param as StructureViewModel).Model, Structures.Value.Structures);
            }

            // Both a success flag and a non-null document are required before the document is
            // titled and returned.
            if (success && document != null)
            {
                document.Title = filename;
                document.IsModified = true;
                document.IsReadOnly = false;
                return (true);
            }

            return (false);
        }
    } // NewService
} // MetadataEditor.Services.File
