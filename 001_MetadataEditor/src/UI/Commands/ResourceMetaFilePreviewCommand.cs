/*
 * Workbench menu command, bound to Shift+F7, that converts the active metadata document into the
 * project's preview directory. Execute first offers to switch on the game's preview flag over the
 * proxy connection, then takes one of two routes. Documents whose DocumentData is a MetadataInfo,
 * as passed by the REST service when the game asks for a file, have the asset's export zip found
 * and copied or extracted into the tools cache before it is converted. Any other document is
 * converted from its own path, except TCP and TCS files, which are refused with an explanation.
 * Both routes end in ExecutePreviewFile, whose exit code picks the success or error message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Ionic.Zip;
using MetadataEditor.AddIn;
using MetadataEditor.Properties;
using MetadataEditor.Resources;
using MetadataEditor.RestData;
using LORVIVIO.Base.ConfigParser;
using LORVIVIO.Platform;
using Workbench.AddIn;
using Workbench.AddIn.Commands;
using Workbench.AddIn.Services;
using Workbench.AddIn.UI;
using Workbench.AddIn.UI.Layout;
using LORVIVIO.Base.Configuration;
using WidgetEditor.AddIn;

namespace MetadataEditor.UI.Commands
{

    /// <summary>
    /// Converts the file specified in the active document for preview purposes
    /// </summary>
    [ExportExtension("701CE379-9BC9-4392-A73F-CE4041452AE6", typeof(IWorkbenchCommand))]
    [ExportExtension("D9D3C203-681B-495A-A505-CDE30612E008", typeof(IWorkbenchCommand))]
    internal class ResourceMetaFilePreviewCommand : WorkbenchMenuItemBase
    {
        #region Constants
        /// <summary>
        /// Gets the guid for this command.
        /// </summary>
        public static readonly Guid GUID = new Guid("6266F112-B947-4D55-94E4-E35759D8565D");

        /// <summary>
        /// The name of the rag widget that controls the use of the preview
        /// directory on the game.
        /// </summary>
        private const string RAG_PREVIEW_ENABLE = "Preview Folder/Enable";
        #endregion // Constants

        #region Properties
        /// <summary>
        /// Gets or sets the layout manager service.
        /// </summary>
        [ImportExtension("186B9586-B392-4706-A125-FF9196544A41", typeof(ILayoutManager))]
        private ILayoutManager LayoutManager { get; set; }

        /// <summary>
        /// Gets or sets the config service.
        /// </summary>
        [ImportExtension("5755A811-E85A-4A55-8B82-FBCB85B4D436", typeof(IConfigurationService))]
        private IConfigurationService ConfigService { get; set; }

        /// <summary>
        /// Gets or sets the message service
        /// </summary>
        [ImportExtension("575829DF-214E-4A32-9D09-2B2D5D783678", typeof(IMessageService))]
        private IMessageService MessageService { get; set; }

        /// <summary>
        /// Gets or sets the proxy service
        /// </summary>
        [ImportExtension("2245727F-192A-472A-B3CC-099300F8543F", typeof(IProxyService))]
        public IProxyService ProxyService { get; set; }
        #endregion // Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceMetaFilePreviewCommand" /> class.
        /// </summary>
        public ResourceMetaFilePreviewCommand()
        {
            this.Header = "Resource Metadata File (_Preview)";
            this.ToolTip = "Preview metadata; particularly for TCS files where their linked texture dictionaries are converted.";
            this.ID = GUID;
            // Shift+F7 pairs this with the plain F7 convert command.
            this.KeyGesture = new KeyGesture(Key.F7, ModifierKeys.Shift);
            this.SetImageFromBitmap(Images.ConvertPreview);
        }
        #endregion // Constructor

        #region Overrides
        /// <summary>
        /// Determines whether the command can execute.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // Any metadata view qualifies, with no export-directory check as in the plain convert
            // command; the file-type restrictions are applied in Execute instead.
            IDocumentBase document = this.LayoutManager.ActiveDocument();
            if (document != null && document is IMetadataView)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Executes the comment against the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override void Execute(object parameter)
        {
            // This runs before any conversion so that the user can turn on the game's preview
            // folder first; it does nothing when no game is connected.
            this.CheckPreviewEnabledFlag();

            IDocumentBase document = this.LayoutManager.ActiveDocument();
            int exitCode = 0;

            // MetadataInfo is present when the document was opened on the game's request; only
            // then is the texture dictionary found from asset information rather than from the
            // document path.
            if (document.DocumentData is MetadataInfo)
            {
                exitCode = this.ExecutePreviewTextureDictionary();
                if (exitCode == 0)
                {
                    this.MessageService.Show("The preview file was successfully generated.");
                }
                else
                {
                    this.MessageService.Show("An error occurred while generating the preview file.");
                }
            }
            else
            {
                // The file type comes from the extension alone, so '.tcs' gives FileType.Tcs; on
                // this route neither TCP nor TCS files have the asset information that is needed
                // to find their dictionary.
                FileType filetype = FileTypeUtils.ConvertExtensionToFileType(Path.GetExtension(document.Path));
                if (filetype == FileType.Tcp)
                {
                    this.MessageService.Show(
                        "It is currently not possible to preview texture pipeline template files (TCP) files.\n\n" +
                        "The only way to preview changes to TCP files is by previewing a TCS file that makes use of it " +
                        "and was opened through the game's 'Texture Viewer' -> 'Edit Metadata File' interface in RAG.");
                    return;
                }
                else if (filetype == FileType.Tcs)
                {
                    this.MessageService.Show(
                        "It is currently only possible to preview texture pipeline specification (TCS) files " +
                        "that have been sent from the game via the 'Texture Viewer' -> 'Edit Metadata File' " +
                        "interface in RAG.");
                    return;
                }

                // Any other metadata file is converted directly from its document path.
                exitCode = this.ExecutePreviewFile(document.Path);
                if (exitCode == 0)
                {
                    this.MessageService.Show("The preview file was successfully generated.");
                }
                else
                {
                    this.MessageService.Show("An error occurred while generating the preview file.");
                }
            }
        }

        /// <summary>
        /// Offers to enable the game's preview flag when the game is connected and the flag is off.
        /// </summary>
        private void CheckPreviewEnabledFlag()
        {
            // Without a connection the widget can't be read, so the check is skipped and the
            // conversion still goes ahead.
            if (!this.ProxyService.IsGameConnected)
                return; // Skip proxy check if the game isn't connected.

            // The flag is written only on a Yes answer; if the user answers No it stays off and
            // the preview is still generated.
            bool isPreviewEnabled = this.ProxyService.Console.ReadBoolWidget(RAG_PREVIEW_ENABLE);
            if (!isPreviewEnabled)
            {
                MessageBoxResult result = this.MessageService.Show(
                    "The preview flag is not currently enabled in the game.  Do you want to enable it?",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning);
                if (result == MessageBoxResult.Yes)
                {
                    this.ProxyService.Console.WriteBoolWidget(RAG_PREVIEW_ENABLE, true);
                }
            }
        }

        /// <summary>
        /// Executes the preview against the specified parameter.
        /// </summary>
        /// <returns></returns>
        private int ExecutePreviewTextureDictionary()
        {
            MetadataInfo info = null;
            IDocumentBase document = this.LayoutManager.ActiveDocument();
            // A missing document, or data that isn't a MetadataInfo, leaves info null and leads to
            // the throw below; Execute calls this only after checking the type.
            if (document != null && document.DocumentData != null && document.DocumentData is MetadataInfo)
            {
                 info = document.DocumentData as MetadataInfo;
            }

            if (info == null)
            {
                throw new ArgumentNullException("You shouldn't have been able to execute this action!");
            }

            string tcsFile = null;
            // This is the same split as in the REST service: an empty RPF name with a 'platform:'
            // asset name means the dictionary has its own export zip; otherwise the zip is
            // searched for inside the content-tree zips.
            if (info.RPFFilename.Length == 0 && info.AssetName.StartsWith("platform:"))
            {
                tcsFile = this.ExtractZipFileForPlatformTexture(info);
            }
            else
            {
                tcsFile = this.ExtractZipFileForAsset(info);
            }

            // Both helpers return a zip path in the tools cache, which becomes the converter's
            // input; null only comes from the content-tree search when no zip holds the asset.
            if (tcsFile != null)
            {
                return this.ExecutePreviewFile(tcsFile);
            }
            else
            {
                this.MessageService.Show("Unable to determine which file to process for previewing the tcs change.");
            }

            // 1 stands for failure, so after the message above Execute also shows its error
            // message.
            return 1;
        }

        /// <summary>
        /// Shows how to preview a metadata file converted with 'LORVIVIO.Pipeline.Convert.exe'.
        /// </summary>
        /// <param name="fullPath">Full path to a metadata file to be converted.</param>
        /// <returns>0 on success; otherwise a non zero value.</returns>
        private int ExecutePreviewFile(String fullPath)
        {
            IConfig toolsConfig = this.ConfigService.Config;
            String fileName = Path.GetFileName(fullPath);
            String outputDir = toolsConfig.Project.DefaultBranch.Preview;
            String ironLib = Path.Combine(toolsConfig.ToolsRoot, "ironlib", "lib");
            String converter = Path.Combine(ironLib, "LORVIVIO.Pipeline.Convert.exe");
            // The output keeps the input's file name, so an input 'C:\cache\foo.x.zip' is written
            // to '<preview dir>\foo.x.zip'.
            String outputFile = Path.Combine(outputDir, fileName);
            String inputFile = fullPath;

            // Construct arguments.
            StringBuilder arguments = new StringBuilder();
            arguments.Append(" --no-content");
            arguments.Append(" --rebuild");
            // Unlike the plain convert command, this call adds --preview, the Rage platform
            // processor and an explicit output path in the preview directory.
            arguments.Append(" --preview");
            arguments.Append(" --proc LORVIVIO.Pipeline.Processor.Platform.Rage");
            arguments.AppendFormat(" --output \"{0}\"", outputFile);
            arguments.AppendFormat(" \"{0}\"", inputFile);

            // Invoke the converter.
            using (Process conversion = new Process())
            {
                conversion.StartInfo.UseShellExecute = false;
                conversion.StartInfo.FileName = converter;
                conversion.StartInfo.Arguments = arguments.ToString();

                LORVIVIO.Base.Logging.Log.Log__Message("Preview convert: {0} {1}", conversion.StartInfo.FileName, conversion.StartInfo.Arguments);
                conversion.Start();
                // This blocks until the converter exits; the exit code is returned unchanged, and
                // callers treat 0 as success and any other value as failure.
                conversion.WaitForExit();

                return conversion.ExitCode;
            }
        }

        /// <summary>
        /// Extracts a zip file that is assumed to be related to a platform texture (e.g. the txd itself is a platform asset).
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string ExtractZipFileForPlatformTexture(MetadataInfo info)
        {
            // The 'platform:' prefix is replaced by the export dir and the export extension is
            // appended, so 'platform:textures/foo' becomes ExportDir + 'textures/foo.<ext>.zip'.
            string originalZipFilename = info.AssetName.Replace("platform:", this.ConfigService.GameConfig.ExportDir) + "." + 
                FileTypeUtils.GetExportExtension(info.AssetType) + ".zip";

            string filename = Path.GetFileName(originalZipFilename);
            string cachePath = Path.Combine(this.ConfigService.GameConfig.ToolsCacheDir, Settings.Default.MetadataAssetsCacheDirOffset);
            string tempPath = Path.Combine(cachePath, filename);
            // The cache directory is created on demand, including missing parents, before the
            // copy.
            if (!Directory.Exists(cachePath))
            {
                Directory.CreateDirectory(cachePath);
            }
            // Overwrite is true, so a copy left by an earlier preview is replaced; if the source
            // zip is missing this throws, and the exception leaves Execute.
            File.Copy(originalZipFilename, tempPath, true);

            return tempPath;
        }

        /// <summary>
        /// Extracts the asset's export zip file from the content tree zip files that contain it.
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string ExtractZipFileForAsset(MetadataInfo info)
        {
            // Content-tree lookups use the lower-cased RPF name without its extension, so
            // 'Area01.rpf' gives 'area01'.
            string assetName = Path.GetFileNameWithoutExtension(info.RPFFilename).ToLower();
            
            // The search order matches the REST service's GetContentNodes: the inputs of the first
            // processed map zip, else 'mapzip' nodes, else plain 'zip' nodes.
            List<ContentNode> nodes = this.ConfigService.GameConfig.Content.Root.FindAll(assetName, "processedmapzip");
            List<ContentNode> inputNodes = new List<ContentNode>();
            if (nodes.Count == 0)
            {
                inputNodes = this.ConfigService.GameConfig.Content.Root.FindAll(assetName, "mapzip");
                if (inputNodes.Count == 0)
                {
                    inputNodes = this.ConfigService.GameConfig.Content.Root.FindAll(assetName, "zip");
                }
            }
            else
            {
                ContentNode processedMapZipNode = nodes.First();
                inputNodes = processedMapZipNode.Inputs.ToList();
            }
            string cachePath = Path.Combine(this.ConfigService.GameConfig.ToolsCacheDir, Settings.Default.MetadataAssetsCacheDirOffset);
            string tempPath = null;

            foreach (ContentNode node in inputNodes)
            {
                // Only file nodes have a Path to build the zip name from; other kinds of node are
                // skipped.
                if (node is ContentNodeFile)
                {
                    string zipPath = Path.Combine(((ContentNodeFile)node).Path, node.Name + ".zip");
                    using (ZipFile zip = ZipFile.Read(zipPath))
                    {
                        // The expected entry is the asset name plus its export extension, so asset
                        // 'foo' gives the entry 'foo.<ext>.zip'.
                        string expectedZipFile = info.AssetName + "." + FileTypeUtils.GetExportExtension(info.AssetType) + ".zip";
                        if (zip.ContainsEntry(expectedZipFile))
                        {
                            // Extraction silently overwrites any earlier copy in the cache, and
                            // the extracted file becomes the converter's input.
                            zip.ExtractSelectedEntries(expectedZipFile, null, cachePath, ExtractExistingFileAction.OverwriteSilently);
                            tempPath = Path.Combine(cachePath, expectedZipFile);
                        }
                    }

                    // The loop stops at the first zip that contains the entry and ignores later
                    // matches; if no zip matches, null is returned.
                    if (tempPath != null)
                    {
                        break;
                    }
                }
            }

            return tempPath;
        }
        #endregion // Overrides
    } // ResourceMetaFilePreviewCommand

} // MetadataEditor.UI.Commands
