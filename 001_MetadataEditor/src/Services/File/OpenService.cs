/*
 * Opens metadata files as editor documents for the workbench. It handles three cases: a single
 * file, several files merged into one model, or a model that is already loaded. For a single file
 * it offers a source-control sync and reads the root element to find the structure type. It then
 * picks a document proxy and a structure definition, checks that the structure can be instanced,
 * has the proxy build the model, and finally asks the proxy to open a document. While each load
 * step runs, a handler is attached to the metadata log so logged errors are collected, and a
 * finally block detaches it. Failures are shown to the user in dialogs and signalled by a false or
 * null result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using MetadataEditor.AddIn;
using MetadataEditor.AddIn.View;
using MetadataEditor.ParsingErrors;
using MetadataEditor.Resources;
using MetadataEditor.UI.View;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata;
using LORVIVIO.Metadata.Model;
using LORVIVIO.Metadata.Parser;
using Workbench.AddIn;
using Workbench.AddIn.Services;
using Workbench.AddIn.Services.File;
using Workbench.AddIn.UI.Layout;

namespace MetadataEditor.Services.File
{
    #region Export
    // The same class is exported three times for IOpenService, each time under its own identifier.
    [ExportExtension("0FACA4D2-6F8B-423A-94FF-A5E53BA60EC5", typeof(IOpenService))]
    [ExportExtension("A9281C9B-7A43-4DB3-91D9-D13D5AAE68DB", typeof(IOpenService))]
    [ExportExtension("DBC17D93-1CE5-495F-8B91-A250C143761C", typeof(IOpenService))]
    #endregion // Export

    /// <summary>
    /// Open file workbench service.
    /// </summary>
    internal class OpenService : IOpenService
    {
        #region Member Data
        private readonly Guid GUID = new Guid("ABF09071-294F-4EA0-A68F-9A3F899BA854");
        private readonly String COMMAND_LINE_KEY = "meta";
        #endregion // Member Data

        #region MEF Imports
        /// <summary>
        /// All registered document proxies. List order decides which proxy wins when several list
        /// the same type, both in GetValidProxy and in the multi-file Open.
        /// </summary>
        [ImportManyExtension("4821CB2C-8E97-4152-B9BB-E1A78275DBFE", typeof(IMetadataDocumentProxy))]
        private List<IMetadataDocumentProxy> MetadataDocuments { get; set; }

        /// <summary>
        /// Fallback proxy used when no entry of MetadataDocuments lists a type. It is Lazy, so it
        /// is created on the first read of Value.
        /// </summary>
        [ImportExtension("2A3BF883-38F1-438C-ABE4-E93A75BAE13F", typeof(IMetadataDocumentProxy))]
        private Lazy<IMetadataDocumentProxy> DefaultMetadataDocument { get; set; }

        /// <summary>
        /// Supplies the StructureDictionary of parsed definitions, read through Value on each open.
        /// </summary>
        [ImportExtension("C6F45C4D-B18E-4AB4-B328-9B2A48C8A11E", typeof(IStructureDictionary))]
        private Lazy<IStructureDictionary> Structures { get; set; }

        [ImportExtension("1DEBEEFF-4CDE-4E64-8EED-8D79F05C7952", typeof(IPerforceSyncService))]
        private IPerforceSyncService PerforceSyncService { get; set; }
        #endregion // MEF Imports

        #region IService Methods
        /// <summary>
        /// UI dialog's GUID.
        /// </summary>
        public Guid ID
        {
            get { return GUID; }
        }
        #endregion // IService Methods

        #region IOpenService Properties
        /// <summary>
        /// Header string used for display in the UI.
        /// </summary>
        public String Header
        {
            get { return (Properties.Settings.Default.MetadataFileOpenHeader); }
        }

        /// <summary>
        /// Service image.
        /// </summary>
        public Bitmap Image
        {
            get { return (MetadataEditor.Resources.Images.OPEN); }
        }

        /// <summary>
        /// Fileselection filter; see VS property.
        /// </summary>
        public String Filter
        {
            get { return (MetadataEditor.Properties.Settings.Default.MetadataFileFilter); }
        }

        /// <summary>
        /// Fileselection allow multiple files; see VS property.
        /// </summary>
        public bool AllowMultiSelect
        {
            get { return (true); }
        }

        /// <summary>
        /// Fileselection filter index; see VS property.
        /// </summary>
        public int DefaultFilterIndex
        {
            get { return (MetadataEditor.Properties.Settings.Default.MetadataFileFilterIndex); }
        }

        /// <summary>
        /// Errors grouped by file from the last multi-file Open. It is null when that call logged
        /// none, because Open clears it first and LogError creates it on the first error.
        /// </summary>
        public ParsingErrorGroup FileParsingErrors
        {
            get { return (m_fileParsingErrors); }
            set { m_fileParsingErrors = value; }
        }

        /// <summary>
        /// KeyGesture for opening.
        /// </summary>
        public KeyGesture KeyGesture
        {
            // Ctrl+O. A new gesture object is built on every read.
            get { return (new KeyGesture(Key.O, ModifierKeys.Control)); }
        }

        /// <summary>
        /// The key used for identifying this in the command line.
        /// </summary>
        public string CommandLineKey
        {
            get { return (this.COMMAND_LINE_KEY); }
        }
        #endregion // IOpenService Properties

        #region IOpenService Methods
        /// <summary>
        /// Open a document via its procedure file path.
        /// </summary>
        /// <param name="document">Newly constructed document.</param>
        /// <param name="model">Newly constructed model.</param>
        /// <param name="filename">File to open.</param>
        /// <param name="filterIndex">Filter index (unused).</param>
        /// <returns>True if successful; false if unsuccessful.</returns>
        public bool Open(out IDocumentBase document, out LORVIVIO.Base.Editor.IModel model, string filename, int filterIndex)
        {
            int errorCode = 0;
            string headerText = String.Format("The '{0}' metadata file is currently out of date.\nWould you like to grab of it latest now?", Path.GetFileName(filename));

            // Offers to sync the file before anything reads it, so any sync the dialog performs
            // happens before the root node is parsed.
            this.PerforceSyncService.Show(headerText, new string[] { filename }, ref errorCode, false, true);
            
            // Outputs and error state are cleared before any early return, so a failed call leaves
            // document and model null and keeps no stale parsing errors.
            document = null;
            model = null;
            this.FileParsingErrors = null;
            // Remembered for LogError, which falls back to it when a log message has no usable
            // file context.
            this.m_currentFilename = filename;

            StructureDictionary structures = Structures.Value.Structures;
            Structure structure = null;
            IMetadataDocumentProxy proxy = null;

            // ValidateRootNode has already told the user what failed, so false is returned here
            // with no further message.
            if (!ValidateRootNode(filename, out structure, out proxy, structures))
            {
                return false;
            }

            // Subscribed before the try and removed in finally, so only errors logged while
            // checking this structure land in structureValidationErrors, whether the check
            // succeeds, fails or throws.
            LORVIVIO.Metadata.Metadata.Log.LogError += this.OnStructureValidationError;
            
            try
            {
                // A fresh list for each call. The handler appends to it, so it must exist before
                // CanBeInstanced logs anything.
                this.structureValidationErrors = new List<string>();
                structure.CanBeInstanced();
                // Logged errors abort the open even when CanBeInstanced returns normally. For
                // example, two logged errors show one window listing both, and the method returns
                // false.
                if (this.structureValidationErrors.Count > 0)
                {
                    ErrorEncounteredWindow window = new ErrorEncounteredWindow();
                    window.Message.Text = "Unable to open the metadata file due to errors caught inside the psc structure the file is instancing. The programmer responsible for the psc(s) listed in the errors below will need to be informed.";
                    window.ErrorList.ItemsSource = this.structureValidationErrors;
                    window.Title = String.Format("Error Opening {0}", filename);
                    window.ShowDialog();
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to open the metadata file due to a unhandled exception caught while validating the psc structure the file is instancing.", "Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                LORVIVIO.Metadata.Metadata.Log.Exception(e, "Metadata Exception");
                return false;
            }
            finally
            {
                LORVIVIO.Metadata.Metadata.Log.LogError -= this.OnStructureValidationError;
            }

            Stopwatch sw = Stopwatch.StartNew();
            IMetaFile file = null;
            // Swaps to the load-error handler for model creation only. The finally below detaches
            // it on every exit path.
            LORVIVIO.Metadata.Metadata.Log.LogError += this.OnMetadataLoadError;
            
            try
            {
                this.metadataLoadErrors = new List<string>();
                // The proxy builds the model from the file, using the whole dictionary plus the
                // root structure that ValidateRootNode found.
                proxy.CreateFile(out file, filename, structures, structure);
                // As with validation, any logged error fails the open even if CreateFile did not
                // throw.
                if (this.metadataLoadErrors.Count > 0)
                {
                    ErrorEncounteredWindow window = new ErrorEncounteredWindow();
                    window.Message.Text = "Unable to open the metadata file due to errors caught while creating the metadata model.";
                    window.ErrorList.ItemsSource = this.metadataLoadErrors;
                    window.Title = String.Format("Error Opening {0}", filename);
                    window.ShowDialog();
                    return false;
                }
            }
            catch (XmlException e)
            {
                // Malformed XML is shown as a single-item list in the same error window used for
                // logged errors.
                ErrorEncounteredWindow window = new ErrorEncounteredWindow();
                window.Message.Text = "Unable to open the metadata file due to the xml data being corrupted.";
                String error = String.Format("Xml exception caught.\n{0}", e.Message);
                window.ErrorList.ItemsSource = Enumerable.Repeat(error, 1);
                window.Title = String.Format("Error Opening {0}", filename);
                window.ShowDialog();
                return false;
            }
            catch (ParserException e)
            {
                // ParserException is caught before the general Exception handler, so its own
                // message is shown under a specific title and logged.
                MessageBox.Show(e.Message, "Specific Metadata Error", MessageBoxButton.OK, MessageBoxImage.Error);
                LORVIVIO.Metadata.Metadata.Log.Exception(e, "Specific Metadata Exception");
                return false;
            }
            catch (Exception e)
            {
                // A blank exception message is replaced by fixed text, so the message box never
                // appears empty.
                if (String.IsNullOrWhiteSpace(e.Message))
                {
                    MessageBox.Show("Unable to open the metadata file due to a unhandled exception caught while creating the metadata model.", "Unhandled Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(e.Message, "Caught Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                LORVIVIO.Metadata.Metadata.Log.Exception(e, "Metadata Exception");
                return false;
            }
            finally
            {
                LORVIVIO.Metadata.Metadata.Log.LogError -= this.OnMetadataLoadError;
            }
            
            bool opened = false;
            // If CreateFile returned without setting file, opened stays false and the method
            // returns false after logging the time.
            if (null != file)
            {
                // model is assigned only when the proxy reports success.
                opened = proxy.OpenDocument(out document, file);
                if (opened == true)
                {
                    model = file;

                    // This null check covers a proxy that reports success without producing a
                    // document.
                    if (null != document)
                    {
                        document.OpenService = this;
                    }
                }
            }
            sw.Stop();
            // The time covers validation, model creation and document opening, but not the sync
            // dialog, which ran before the stopwatch started.
            Log.Log__Message("The metadata file '{0}' has loaded in '{1}' millisecond.", filename, sw.ElapsedMilliseconds);
            return (opened);
        }

        #region Logging Event Handlers
        private void OnStructureValidationError(object sender, LORVIVIO.Base.Logging.LogMessageEventArgs e)
        {
            // Turns the literal two-character escapes \r\n inside the message text into real line
            // breaks, so a message holding the text a\r\nb shows as two lines.
            this.structureValidationErrors.Add(e.Message.Replace("\\r\\n", "\r\n"));
        }

        private void OnMetadataLoadError(object sender, LORVIVIO.Base.Logging.LogMessageEventArgs e)
        {
            this.metadataLoadErrors.Add(e.Message.Replace("\\r\\n", "\r\n"));
        }
        #endregion // Logging Event Handlers

        /// <summary>
        /// Open a documents via its procedure file paths.
        /// </summary>
        /// <param name="documents">Newly constructed documents.</param>
        /// <param name="models">Newly constructed models.</param>
        /// <param name="filenames">Files to open.</param>
        /// <param name="filterIndex">Filter index (unused).</param>
        /// <returns>True if successful; false if unsuccessful.</returns>
        public bool Open(out Dictionary<IDocumentBase, List<string>> documents, out List<LORVIVIO.Base.Editor.IModel> models, List<string> filenames, int filterIndex)
        {
            documents = new Dictionary<IDocumentBase, List<string>>();
            models = new List<LORVIVIO.Base.Editor.IModel>();
            // Cleared first so LogError starts a new group holding only this call's errors.
            FileParsingErrors = null;

            // Try to open a metadata file.
            StructureDictionary structures = Structures.Value.Structures;
            Stopwatch sw = Stopwatch.StartNew();
            bool documentOpened = false;

            // Attaches to Log.StaticLog for the whole batch. The finally removes it with a newly
            // built delegate, which works because delegates with the same target and method
            // compare equal.
            Log.StaticLog.LogError += new EventHandler<LORVIVIO.Base.Logging.LogMessageEventArgs>(LogError);
            List<MetaFile> metaFiles = new List<MetaFile>();
            bool first = true;
            MultiMetaFiles file = null;
            try
            {
                foreach (string filename in filenames)
                {
                    // Reads each file's root element. The returned type chooses the proxy and, for
                    // the first file, the structure check.
                    String rootDataType = GetRootDataType(filename);

                    IMetadataDocumentProxy metadataDocProxy = GetValidProxy(rootDataType);
                    // GetValidProxy falls back to the default proxy, so a null proxy can only come
                    // from a null default. A blank root type in any file aborts the whole batch
                    // with no documents.
                    if (String.IsNullOrEmpty(rootDataType) || metadataDocProxy == null)
                    {
                        MessageBox.Show("Unable to open meta file. Document is missing root node", "Invalid File Format", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }

                    // Only the first file's root type is checked against the structure dictionary.
                    // Later files are checked only for having a root type and a proxy.
                    if (first == true)
                    {
                        Structure structure = null;
                        if (!structures.TryGetValue(rootDataType, out structure))
                        {
                            string message = String.Format("Unable to open meta file. The structure dictionary does not contain the type '{0}'.", rootDataType);
                            MessageBox.Show(message, "Missing <structdef>", MessageBoxButton.OK, MessageBoxImage.Error);
                            return false;
                        }
                    
                        first = false;
                    }
                
                    // Updated before each MetaFile is built, so errors logged without a file
                    // context during its parsing are filed under this file.
                    m_currentFilename = filename;
                    // Each file is parsed against the full dictionary. Errors it logs reach
                    // LogError and do not stop the loop.
                    metaFiles.Add(new MetaFile(filename, Structures.Value.Structures));
                }
                // All files are merged into one model, so a single document is opened for the
                // whole set.
                file = new MultiMetaFiles(metaFiles);
            }
            finally
            {
                Log.StaticLog.LogError -= new EventHandler<LORVIVIO.Base.Logging.LogMessageEventArgs>(LogError);
            }
                
            if (null != file)
            {
                // The proxy is chosen from the merged model's definition type, not from each
                // file's root type.
                string type = file.Definition.DataType;

                // Unlike GetValidProxy, a supporting proxy that fails to open does not end the
                // search. The next supporting proxy is tried, and then the default.
                foreach (IMetadataDocumentProxy proxy in this.MetadataDocuments)
                {
                    List<string> supportedTypes = new List<string>(proxy.SupportedMetadataTypes);
                    if (supportedTypes.Contains(type))
                    {
                        IDocumentBase document = null;
                        bool opened = proxy.OpenDocument(out document, file);
                        if (opened == true)
                        {
                            // Keyed by document. The value is the complete list of filenames the
                            // merged model came from.
                            documents.Add(document, filenames);
                            models.Add(file);
                            documentOpened = true;
                            break;
                        }
                    }
                }

                if (documentOpened == false)
                {
                    IDocumentBase newDocument;
                    bool opened = DefaultMetadataDocument.Value.OpenDocument(out newDocument, file);
                    if (opened == true)
                    {
                        documents.Add(newDocument, filenames);
                        models.Add(file);
                        documentOpened = true;
                    }
                }
            }
            sw.Stop();
            
            Log.Log__Message("The metadata files have loaded and took {0} millisecond to do it.", sw.ElapsedMilliseconds);
            return (documentOpened);
        }

        /// <summary>
        /// Collects log errors into FileParsingErrors, one FileErrors entry per file. The message's
        /// Context is used as the file when it names an existing file, otherwise the file currently
        /// being loaded. For example, two errors with no context while loading a.meta give one
        /// entry for a.meta holding both messages.
        /// </summary>
        private void LogError(object sender, LogMessageEventArgs e)
        {
            string file = "";
            if (!String.IsNullOrEmpty(e.Context) && System.IO.File.Exists(e.Context))
            {
                file = e.Context;
            }
            else
            {
                file = m_currentFilename;
            }
            
            if (this.FileParsingErrors == null)
            {
                this.FileParsingErrors = new ParsingErrorGroup("File Parsing Errors");
            }

            // If the lookup finds nothing, or finds something that is not a FileErrors, a new
            // FileErrors holding this message is added to the group.
            FileErrors fileError = this.FileParsingErrors.GetError(file) as FileErrors;
            if (fileError == null)
            {
                fileError = new FileErrors(file);
                fileError.Errors.Add(e.Message);
                this.FileParsingErrors.Errors.Add(fileError);
            }
            else
            {
                fileError.Errors.Add(e.Message);
            }
        }

        /// <summary>
        /// Gets the proxy that has been register with the document type.
        /// If no proxy can be found the default document proxy is returned.
        /// </summary>
        /// <param name="rootDataType"></param>
        /// <returns></returns>
        private IMetadataDocumentProxy GetValidProxy(string rootDataType)
        {
            // Starts from the default so a type that no proxy lists still gets one. The first
            // proxy in list order that lists the type replaces it.
            IMetadataDocumentProxy proxy = DefaultMetadataDocument.Value;
            foreach (IMetadataDocumentProxy metaProxy in MetadataDocuments)
            {
                List<string> supportedTypes = new List<string>(metaProxy.SupportedMetadataTypes);
                if (supportedTypes.Contains(rootDataType))
                {
                    proxy = metaProxy;
                    break;
                }
            }

            return proxy;
        }

        /// <summary>
        /// Gets the string from the mtadata files root node
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private string GetRootDataType(string filename)
        {
            String dataType = null;
            // An XmlException from reading is not caught here. ValidateRootNode turns it into a
            // message for the user.
            using (XmlReader reader = XmlReader.Create(filename))
            {
                // Skips the declaration, comments and whitespace to the first element. Its
                // qualified name is converted to the type name used as the dictionary key.
                reader.MoveToContent();
                dataType = Namespace.ConvertDataTypeToFriendlyName(reader.Name);
            }
            return dataType;
        }

        /// <summary>
        /// Runs the checks in order: readable XML, a non-blank root name, a proxy for that name,
        /// and a structure definition for it. It shows a message and returns false at the first
        /// failure. proxy may already be set when the structure lookup fails, so callers should
        /// rely only on the return value.
        /// </summary>
        private bool ValidateRootNode(string filename, out Structure structure, out IMetadataDocumentProxy proxy, StructureDictionary dictionary)
        {
            structure = null;
            proxy = null;
            MessageBoxButton popupButton = MessageBoxButton.OK;
            MessageBoxImage popupImage = MessageBoxImage.Error;
            String popupTitle = "Invalid Metadata";

            String structType = null;
            try
            {
                structType = this.GetRootDataType(filename);
            }
            catch (XmlException xmlE)
            {
                String message = "Unable to open meta file. The document contains invalid xml data.\n";
                message += String.Format("{0}\n", xmlE.Message);
                message += String.Format("Location: Line Number '{0}', Line Position '{1}'", xmlE.LineNumber, xmlE.LinePosition);
                MessageBox.Show(message, popupTitle, popupButton, popupImage);
                return false;
            }

            if (String.IsNullOrWhiteSpace(structType))
            {
                MessageBox.Show("Unable to open meta file. Document is missing root node.", popupTitle, popupButton, popupImage);
                return false;
            }

            proxy = this.GetValidProxy(structType);
            if (proxy == null)
            {
                String message = String.Format("Unable to open meta file. The root type '{0}' isn't linked to a document type.", structType);
                MessageBox.Show(message, popupTitle, popupButton, popupImage);
                return false;
            }

            if (!dictionary.TryGetValue(structType, out structure))
            {
                String message = String.Format("Unable to open meta file. The loaded structure dictionary does not contain the psc type '{0}'.\n", structType);
                message += "If you are seeing this message it means that the psc files located underneath the {metadata}/definitions folder doesn't contain a definition for the type and needs to be added.";
                MessageBox.Show(message, popupTitle, popupButton, popupImage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Open a model in a document.
        /// </summary>
        /// <param name="model">Model to open.</param>
        /// <returns>Constructed document.</returns>
        public IDocumentBase Open(LORVIVIO.Base.Editor.IModel model)
        {
            // Only IMetaFile models can be opened. Anything else returns null without a message.
            IMetaFile file = model as IMetaFile;
            if (file == null)
            {
                return null;
            }

            string type = file.Definition.DataType;
            IMetadataDocumentProxy proxy = GetValidProxy(type);
            if (proxy == null)
            {
                return null;
            }

            IDocumentBase document = null;
            // The proxy's success flag is not checked. The result is whatever document the proxy
            // produced, including null.
            proxy.OpenDocument(out document, file);
            if (null != document)
            {
                document.OpenService = this;
            }
            return document;
        }
        #endregion // IOpenService Methods

        #region Member Data
        private ParsingErrorGroup m_fileParsingErrors;

        /// <summary>
        /// Set by both file-opening overloads and read by LogError as the fallback file name.
        /// </summary>
        private String m_currentFilename;

        /// <summary>
        /// Replaced on each single-file open and filled by OnStructureValidationError during the
        /// structure check.
        /// </summary>
        private List<string> structureValidationErrors;

        /// <summary>
        /// Replaced on each single-file open and filled by OnMetadataLoadError during model
        /// creation.
        /// </summary>
        private List<string> metadataLoadErrors;
        #endregion // Member Data
    } // OpenService
} // MetadataEditor.Services.File namespace
