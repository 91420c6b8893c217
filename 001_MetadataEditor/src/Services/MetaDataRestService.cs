using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using Ionic.Zip;
using P4API;
using P4API.Exceptions;
using PerforceBrowser.AddIn;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.ConfigParser;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Model.Map3.Util;
using LORVIVIO.SourceControl.Perforce;
using Workbench.AddIn;
using Workbench.AddIn.REST;
using Workbench.AddIn.Services;
using Workbench.AddIn.Services.File;
using Workbench.AddIn.UI.Layout;
using LORVIVIO.Platform;

namespace MetadataEditor.Services
{
    /// <summary>
    /// Implementation of the IMetaDataRestService interface
    /// </summary>
    [ExportExtension("B6513A92-B032-4524-8082-621283628B20", typeof(IRestService))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MetaDataRestService : IMetaDataRestService
    {
        #region Properties
        /// <summary>
        /// Gets or sets the workbench open service.
        /// </summary>
        [ImportExtension("EDA8F2A8-C7D8-4910-9031-36B5B55D2A3C", typeof(IWorkbenchOpenService))]
        private Lazy<IWorkbenchOpenService> WorkbenchOpenService { get; set; }

        /// <summary>
        /// Gets or sets the open service.
        /// </summary>
        [ImportExtension("0FACA4D2-6F8B-423A-94FF-A5E53BA60EC5", typeof(IOpenService))]
        private Lazy<IOpenService> MetadataOpenService { get; set; }

        /// <summary>
        /// Gets or sets the configuration service
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436", typeof(IConfigurationService))]
        private IConfigurationService Config { get; set; }

        /// <summary>
        /// Gets or sets the message service.
        /// </summary>
        [ImportExtension("575829DF-214E-4A32-9D09-2B2D5D783678", typeof(IMessageService))]
        private IMessageService MessageService { get; set; }

        /// <summary>
        /// Gets or sets the perforce service.
        /// </summary>
        [ImportExtension("5D34D57C-0FCD-41CF-8C91-46AEA4502C08", typeof(IPerforceService))]
        public IPerforceService PerforceService { get; set; }

        /// <summary>
        /// Gets or sets the perforce sync service.
        /// </summary>
        [ImportExtension("1DEBEEFF-4CDE-4E64-8EED-8D79F05C7952", typeof(IPerforceSyncService))]
        public IPerforceSyncService PerforceSyncService { get; set; }

        /// <summary>
        /// Gets the address of the rest service
        /// </summary>
        public string EndPointName
        {
            get { return "MetaDataService-1.0"; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Opens a document specified by the file parameter
        /// </summary>
        /// <param name="file">The name of the file that should be opened.</param>
        public void OpenFile(string file)
        {
            // The call returns to the REST caller before the work runs. Failures never reach the
            // caller; they only surface through BackgroundWorker_RunWorkerCompleted.
            this.ExecuteOnBackgroundThread(() => 
            {
                // The prompt comes before opening, so an accepted checkout makes the file writable
                // before the editor loads it.
                this.PromptToCheckout(new List<string>() { file });
                this.WorkbenchOpenService.Value.OpenFileWithService(this.MetadataOpenService.Value, file);
            });
        }

        /// <summary>
        /// Opens one or more files specified by the fileList parameter.
        /// </summary>
        /// <param name="fileList">A request containing what files should be opened.</param>
        public void OpenFiles(RestData.FileList fileList)
        {
            this.ExecuteOnBackgroundThread(() =>
            {
                this.PromptToCheckout(fileList);
                this.WorkbenchOpenService.Value.OpenFileWithService(this.MetadataOpenService.Value, fileList);
            });
        }

        /// <summary>
        /// Opens a document at its exported location using the content-tree to determine its location
        /// </summary>
        /// <param name="info">The metadata info sent from the game.</param>
        public void OpenFileFromGame(RestData.MetadataInfo info)
        {
            this.ExecuteOnBackgroundThread(() =>
            {
                string filename = null;
                // Platform assets arrive with an empty RPF filename and a "platform:" asset name.
                // Replace swaps every occurrence of the prefix, and ExportDir is concatenated with
                // no separator added. For example, "platform:a/b" becomes ExportDir + "a/b." + the
                // export extension + ".zip".
                if (info.RPFFilename.Length == 0 && info.AssetName.StartsWith("platform:"))
                {
                    string platformZipFilename = info.AssetName.Replace("platform:", this.Config.GameConfig.ExportDir) + "." +
                        FileTypeUtils.GetExportExtension(info.AssetType) + ".zip";
                    this.EnsureFilesAreSynced(new string[] { platformZipFilename });
                    filename = this.GetTcsNameFromPlatformFile(info, platformZipFilename);
                }
                else
                {
                    IList<string> zipFilenames = this.GetZipFilenames(info);
                    this.EnsureFilesAreSynced(zipFilenames);
                    filename = this.GetTcsNameFromAsset(info, zipFilenames);

                    // File.Exists(null) and File.Exists("") are false, so a failed content-tree
                    // lookup always ends here. The generic message at the else below is only
                    // reached from the platform branch.
                    if (!File.Exists(filename))
                    {
                        MessageService.Show(
                            string.Format(
                            "Unable to open tcs file for the following texture: {0}.\n" +
                            "The tcs file has been located at the location {1} however, " +
                            "this doesn't seem to be in your local directory.Please grab " +
                            "latest of this file through perforce and try again", info.TextureName, filename));

                        return;
                    }
                }

                // Only the platform branch can reach this with a null filename, because the
                // content-tree branch already returned on any file that does not exist.
                if (!string.IsNullOrEmpty(filename))
                {
                    this.PromptToCheckout(new List<string>() { filename });
                    this.WorkbenchOpenService.Value.OpenFileWithService(this.MetadataOpenService.Value, filename, info);
                }
                else
                {
                    MessageService.Show(
                        string.Format("Unable to open tcs file for the following texture: {0}.\n" +
                        "This could be because you haven't got latest on the exported zip file," +
                        " the parent txd file, or the exported parent txd zip file, or because " +
                        "you've selected an unsupported containing asset type via the texture viewer " +
                        "(only drawables/txds are currently supported).", info.TextureName));
                }
            });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Executes the specified action on a background thread in the app domain.
        /// </summary>
        /// <param name="action">The action to execute.</param>
        private void ExecuteOnBackgroundThread(Action action)
        {
            // A new worker is made per request. With a single instance and
            // ConcurrencyMode.Multiple, several requests can run at once against the same imported
            // services.
            BackgroundWorker backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            backgroundWorker.RunWorkerAsync(action);
        }

        /// <summary>
        /// Called whenever the background worker starts work.
        /// </summary>
        /// <param name="sender">The background worker.</param>
        /// <param name="e">The arguments for the work.</param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // DoWork is only subscribed in ExecuteOnBackgroundThread, which always passes an
            // Action.
            Action action = e.Argument as Action;
            action();
        }

        /// <summary>
        /// Called whenever the background worker has finished; reports an error the work threw.
        /// </summary>
        /// <param name="sender">The background worker.</param>
        /// <param name="e">The arguments for the completed work.</param>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Log.Log__Exception(e.Error, "Unhandled exception while handling a request from the game.");
                this.MessageService.Show(e.Error.Message);
            }
        }

        /// <summary>
        /// Gets the .tcs filename for the specified asset from a .pzip file
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetTcsNameFromPlatformFile(RestData.MetadataInfo info, string platformZipFilename)
        {
            Log.Log__Message("Determining tcs filename from platform zip file.");

            string filename = null;
            try
            {
                // The .tcl entry is looked up by exact name at the zip root, e.g. texture "foo"
                // needs entry "foo.tcl".
                string tclEntryName = info.TextureName + ".tcl";
                // Any failure, including a missing or unreadable zip, is logged below and yields
                // null. The caller turns that into its generic message.
                using (ZipFile zipFile = ZipFile.Read(platformZipFilename))
                {
                    MemoryStream tclStream = null;
                    if (zipFile.ContainsEntry(tclEntryName))
                    {
                        tclStream = new MemoryStream();
                        zipFile[tclEntryName].Extract(tclStream);
                        filename = Metadata.GetTcsFilenameFromTclStream(tclStream, this.Config.GameConfig, true);
                    }
                    else
                    {
                        Log.Log__Warning("Tcl file wasn't found in the platform zip file ({0}).", platformZipFilename);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Log__Exception(ex, "Error occurred while attempting to process a zip file.");
            }

            return filename;
        }

        /// <summary>
        /// Returns a list of all the zip filenames that exists in the local
        /// content tree.
        /// </summary>
        /// <param name="info">The metadata info</param>
        /// <returns>A list of filenames</returns>
        private IList<string> GetZipFilenames(RestData.MetadataInfo info)
        {
            IList<string> zipFilenames = new List<string>();
            // Directory and extension are dropped and the rest lower-cased before the content-tree
            // search, e.g. "x\Foo_Bar.rpf" becomes "foo_bar".
            string contentName = Path.GetFileNameWithoutExtension(info.RPFFilename).ToLower();
            foreach (ContentNode node in this.GetContentNodes(contentName))
            {
                if (node is ContentNodeFile)
                {
                    zipFilenames.Add(Path.Combine(((ContentNodeFile)node).Path, node.Name + ".zip"));
                }
            }

            return zipFilenames;
        }

        /// <summary>
        /// Gets the applicable content node from the content tree for the specified asset name.
        /// </summary>
        /// <param name="contentName">The name of the asset to serach for.</param>
        /// <returns>A list of content node object that can be used to find the zip filename(s).</returns>
        private IList<ContentNode> GetContentNodes(string contentName)
        {
            IList<ContentNode> contentNodes = new List<ContentNode>();
            // Lookup order is processed map zips first, then map zips, then plain zips. For a
            // processed map zip, only the first match is used, and its Inputs (not the node
            // itself) are the zips searched. No match gives an empty list, so nothing is synced
            // and no name is found.
            IList<ContentNode> processedMapZipNodes = this.Config.GameConfig.Content.Root.FindAll(contentName, "processedmapzip");
            if (!processedMapZipNodes.Any())
            {
                Log.Log__Message("No processed map zip files found for {0}.  Falling back on export map zip files.", contentName);
                contentNodes = this.Config.GameConfig.Content.Root.FindAll(contentName, "mapzip");
                
                if (contentNodes.Count == 0)
                {
                    Log.Log__Message("No export map zip files found for {0}.  Falling back on zip files.", contentName);
                    contentNodes = this.Config.GameConfig.Content.Root.FindAll(contentName, "zip");
                }
            }
            else
            {
                ContentNode processedMapZipNode = processedMapZipNodes.First();
                contentNodes = processedMapZipNode.Inputs.ToList();
            }

            return contentNodes;
        }

        /// <summary>
        /// Ensures that the specified files are all synced
        /// </summary>
        /// <param name="zipFilenames"></param>
        private void EnsureFilesAreSynced(IList<string> zipFilenames)
        {
            // An empty list skips the prompt entirely, so ParentTxds.xml is not offered for sync
            // either.
            if (zipFilenames.Any())
            {
                IList<string> pathNames = new List<string>();
                pathNames.AddRange(zipFilenames.Select(item => Path.GetFullPath(item)));
                // ParentTxds.xml is always appended, so it is checked alongside the zips in the
                // same prompt.
                pathNames.Add(Path.GetFullPath(Path.Combine(this.Config.GameConfig.AssetsDir, "maps", "ParentTxds.xml")));
                int count = 0;
                this.PerforceSyncService.Show(
                    "Some of the files used to determine where the tcs file is located are out of date.\n" +
                    "Would you like to grab latest on them now?", pathNames.ToArray(), out count, false);
            }
        }

        /// <summary>
        /// Attempts to determine the tcs filename from the specified asset information.
        /// </summary>
        /// <param name="info">The metadata info</param>
        /// <param name="zipFilenames">The zip files to search through.</param>
        /// <returns></returns>
        private string GetTcsNameFromAsset(RestData.MetadataInfo info, IEnumerable<string> zipFilenames)
        {
            Log.Log__Message("Determining tcs filename from asset information/content tree zip files.");

            string drawableName = null;
            string txdName = null;

            switch (info.AssetType)
            {
                case FileType.Ytd:
                    txdName = info.AssetName;
                    break;
                case FileType.Ydd:
                    drawableName = info.AssetName;
                    break;
                default:
                    // Only Ytd and Ydd are handled, and exactly one of txdName/drawableName is
                    // set. This exception is not caught in the request, so its message is shown to
                    // the user by the completion handler.
                    throw new ArgumentException("Unsupported type encountered while attempting to open a file from a RAG query.");
            }

            Log.Log__Message(
                "Searching through {0} zip file(s) for the {1} texture in the {2} {3} zip.",
                zipFilenames.Count(),
                info.TextureName,
                info.AssetName,
                info.AssetTypeString);

            string filename = null;
            // The first zip that yields a non-empty name wins, so the order from GetContentNodes
            // decides. If none match, the last call's result (null or empty) is returned.
            foreach (string asset in zipFilenames)
            {
                Log.Log__Message("Searching through {0}.", asset);
                filename = Metadata.GetTcsFilename(info.TextureName, asset, txdName, drawableName, this.Config.GameConfig, false);

                if (!String.IsNullOrEmpty(filename))
                {
                    break;
                }
            }

            return filename;
        }

        /// <summary>
        /// Prompts the user to whether or not to check the specified file out
        /// </summary>
        /// <param name="filePaths">The specified files</param>
        /// <returns></returns>
        private void PromptToCheckout(IEnumerable<string> filePaths)
        {
            // Without a connection there is no status check and no prompt; the file is opened as
            // it is.
            P4 connection = this.PerforceService.PerforceConnection;
            if (connection != null)
            {
                bool checkoutRequires = false;
                try
                {
                    P4RecordSet record;
                    foreach (string filePath in filePaths)
                    {
                        record = connection.Run("fstat", new string[] { filePath });
                        // Only files with exactly one fstat record count. A single file that is
                        // not open for edit (no "action" field, or any other action) triggers one
                        // prompt covering all files.
                        if (record.Records.Length == 1)
                        {
                            if (!record.Records[0].Fields.ContainsKey("action") || record.Records[0].Fields["action"] != "edit")
                            {
                                checkoutRequires = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An fstat failure keeps whatever checkoutRequires was set to before it, so an
                    // early failure means no prompt.
                    Log.Log__Exception(ex, "Perforce exception while trying to get the status of one of the files in {0}.", string.Join(", ", filePaths.ToArray()));
                }

                if (checkoutRequires)
                {
                    MessageBoxResult checkoutResult =
                        this.MessageService.Show(
                        "Do you want to automatically check out the tcs file(s) into the default changelist?",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);

                    if (checkoutResult == MessageBoxResult.Yes)
                    {
                        // The working directory is process-wide. It is restored in the finally
                        // even when an edit throws.
                        string originalDirectory = Directory.GetCurrentDirectory();
                        try
                        {
                            // Edit is run on every file, including those already open for edit.
                            // The first P4APIExceptions stops the loop, so later files stay
                            // unedited.
                            foreach (string filePath in filePaths)
                            {
                                connection.Run("edit", new string[] { filePath });
                            }
                        }
                        catch (P4APIExceptions e)
                        {
                            this.MessageService.Show(
                                "Error checking out tcs file, it will remain read only.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);

                            Log.Log__Exception(e, "Unhandled Perforce exception while trying to edit one of the files in {0}.", string.Join(", ", filePaths.ToArray()));
                        }
                        finally
                        {
                            Directory.SetCurrentDirectory(originalDirectory);
                        }
                    }
                }
            }
        }
        #endregion
    } // MetaDataRestService
} // MetadataEditor.Services
