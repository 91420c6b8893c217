using System.Diagnostics;
using System.IO;
using System.Text;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Saves the file and then resources the file
    /// </summary>
    public sealed class SaveAndResourceFileAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SaveAndResourceFileAction"/> class.
        /// </summary>
        /// <param name="serviceProvider">
        /// A valid object that implements the <see cref="ICommandServiceProvider"/> interface.
        /// </param>
        public SaveAndResourceFileAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        #region ButtonAction<ProjectCommandArgs> Overrides
        /// <summary>
        /// Determines whether this command can execute in its current state.
        /// </summary>
        /// <param name="args">
        /// Any argument that need to be supplied in order to determine whether this comment can be
        /// executed.
        /// </param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            // Same labelling as the resource command, with a "Save and" prefix, keeping both menu
            // entries in step with the active document.
            string text = "Save and Resource Selected Item";
            if (args == null || args.ViewSite == null || args.ViewSite.ActiveDocument == null)
            {
                SolvitraCommandManager.UpdateItemText(MetadataCommands.SaveAndResourceFile, text);
                return false;
            }

            text = "Save and Resource " + args.ViewSite.ActiveDocument.FriendlySavePath;
            SolvitraCommandManager.UpdateItemText(MetadataCommands.SaveAndResourceFile, text);
            return true;
        }

        /// <summary>
        /// The main execute function for this command which saves and resources the currently
        /// selected file.
        /// </summary>
        /// <param name="args">
        /// The command argument containing the multi dock control the command should act
        /// upon.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            IDocumentManagerService documentService = GetService<IDocumentManagerService>();
            IMessageBoxService messageService = GetService<IMessageBoxService>();
            if (documentService == null || messageService == null)
            {
                return;
            }

            // Saves before reading the document and starting the converter so it processes the
            // current edits rather than the last saved copy; the save runs even if later checks
            // return early.
            documentService.SaveActiveDocument(false);
            ProjectDocumentItem doc = documentService.ActiveDocument as ProjectDocumentItem;
            if (doc == null || doc.FileNode == null || doc.FileNode.ParentProject == null)
            {
                return;
            }

            // Project and path are resolved after the save, so a save that changes the document's
            // path is reflected in what the converter receives.
            LORVIVIO.Project.Model.Project project = doc.FileNode.ParentProject.Model as LORVIVIO.Project.Model.Project;
            string resourceExecutable = project.GetPropertyAsFullPath("ResourceConverter");
            // Converter existence is checked only after saving, so the save has already happened
            // when this error is shown.
            FileInfo resourceExecutableInfo = new FileInfo(resourceExecutable);
            if (!resourceExecutableInfo.Exists)
            {
                messageService.ShowStandardErrorBox(string.Format("Unable to resource as the specified converter doesn't exist {0}", resourceExecutable), null);
                return;
            }

            StringBuilder arguments = new StringBuilder();
            arguments.Append(" --rebuild");
            arguments.Append(" --no-content");
            // Full path in quotes so spaces in the saved file's path survive as a single argument.
            arguments.AppendFormat(" \"{0}\"", Path.GetFullPath(doc.FullPath));
            ProcessStartInfo processInfo = new ProcessStartInfo(resourceExecutable, arguments.ToString());
            // Fire and forget: the converter runs separately and its result is not checked; only
            // the handle to it is released.
            Process.Start(processInfo)?.Dispose();
        }
        #endregion // ButtonAction<ProjectCommandArgs> Overrides
    } // SaveAndResourceFileAction
} // LORVIVIO.Metadata.Commands
