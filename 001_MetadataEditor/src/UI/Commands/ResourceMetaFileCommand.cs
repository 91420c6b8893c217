/*
 * Workbench menu command, bound to F7, that runs the pipeline converter on the active metadata
 * document and reports the result in a message box. CanExecute enables it only for a metadata view
 * whose path lies under the game export directory. Execute builds the converter arguments from
 * that path, starts LORVIVIO.Pipeline.Convert.exe from the tools root, blocks until it exits and
 * picks the message from the exit code. The layout manager, configuration and message services
 * come in through the import attributes and must be set before either method runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Input;
using MetadataEditor.AddIn;
using MetadataEditor.Resources;
using MetadataEditor.RestData;
using Workbench.AddIn;
using Workbench.AddIn.Commands;
using Workbench.AddIn.Services;
using Workbench.AddIn.UI;
using Workbench.AddIn.UI.Layout;
using LORVIVIO.Base.Configuration;
using LORVIVIO.Base.Extensions;

namespace MetadataEditor.UI.Commands
{
    /// <summary>
    /// Converts the file specified in the active document
    /// </summary>
    [ExportExtension("D9D3C203-681B-495A-A505-CDE30612E008", typeof(IWorkbenchCommand))]
    [ExportExtension("701CE379-9BC9-4392-A73F-CE4041452AE6", typeof(IWorkbenchCommand))]
    internal class ResourceMetaFileCommand : WorkbenchMenuItemBase
    {
        #region Constants
        /// <summary>
        /// Gets the guid for this command.
        /// </summary>
        public static readonly Guid GUID = new Guid("EFE1A272-B00D-4805-9B39-9078BA0F86BD");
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
        #endregion // Properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceMetaFileCommand" /> class.
        /// </summary>
        public ResourceMetaFileCommand()
        {
            // The underscore makes R the access key in the menu header.
            this.Header = "_Resource Meta File";
            this.ID = GUID;
            this.KeyGesture = new KeyGesture(Key.F7);
            this.SetImageFromBitmap(Images.Convert);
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
            // The active document may be null or a different kind of view; the as-cast turns both
            // cases into a null view, so the command stays disabled.
            IDocumentBase document = this.LayoutManager.ActiveDocument();
            IMetadataView view = document as IMetadataView;
            if (view == null || view.Path == null)
            {
                return false;
            }

            // The prefix check ignores case, so a path 'X:\Export\a.meta' matches an export dir of
            // 'x:\export'; files outside the export tree are never offered for conversion.
            return view.Path.StartsWith(this.ConfigService.GameConfig.ExportDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Executes the comment against the specified parameter.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override void Execute(object parameter)
        {
            IConfig config = this.ConfigService.Config;
            // There is no null check here; Execute relies on CanExecute having already found an
            // active metadata view with a path.
            IDocumentBase document = this.LayoutManager.ActiveDocument();
            string fileName = Path.GetFileName(document.Path);
            string outputName = Path.Combine(config.Project.DefaultBranch.Preview, fileName);

            StringBuilder arguments = new StringBuilder();
            // Each option starts with a space, so the builder yields ' --no-content --rebuild
            // "C:\...\file.meta"'; the full input path is quoted so that spaces inside it stay one
            // argument.
            arguments.Append(" --no-content");
            arguments.Append(" --rebuild");
            arguments.AppendFormat(" \"{0}\"", Path.GetFullPath(document.Path));

            using (Process p = new Process())
            {
                // The converter is started directly rather than through the shell, with no window
                // or output handling set up.
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.FileName = Path.Combine(this.ConfigService.GameConfig.ToolsRootDir, "ironlib", "lib", "LORVIVIO.Pipeline.Convert.exe");
                p.StartInfo.Arguments = arguments.ToString();

                LORVIVIO.Base.Logging.Log.Log__Message("Convert: {0} {1}", p.StartInfo.FileName, p.StartInfo.Arguments);
                p.Start();
                // WaitForExit blocks the caller until conversion ends, and ExitCode can only be
                // read once the process has exited.
                p.WaitForExit();

                // Only exit code 0 counts as success; any other value, including a crash of the
                // converter, gives the generic error message.
                if (p.ExitCode == 0)
                {
                    MessageService.Show("Successfully converted the metadata file.");
                }
                else
                {
                    MessageService.Show("An error occurred while converting the file.");
                }
            }
        }
        #endregion // Overrides
    } // ResourceMetaFileCommand
    
} // MetadataEditor.UI.Commands
