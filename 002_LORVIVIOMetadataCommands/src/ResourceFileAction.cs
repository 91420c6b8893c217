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
    /// Starts the project's configured converter on the active document without waiting for it to
    /// finish.
    /// </summary>
    public sealed class ResourceFileAction : ButtonAction<ProjectCommandArgs>
    {
#region Constructor
        /// <summary>
        /// Initialises a new instance of the <see cref="ResourceFileAction"/> class.
        /// </summary>
        /// <param name="serviceProvider">
        /// A valid object that implements the <see cref="ICommandServiceProvider"/> interface.
        /// </param>
        public ResourceFileAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
#endregion // Constructor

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
            // Also refreshes the menu text on each query: a generic label without a document, the
            // document's save path otherwise.
            string text = "Resource Selected Item";
            if (args == null || args.ViewSite == null || args.ViewSite.ActiveDocument == null)
            {
                SolvitraCommandManager.UpdateItemText(MetadataCommands.ResourceFile, text);
                return false;
            }

            text = "Resource " + args.ViewSite.ActiveDocument.FriendlySavePath;
            SolvitraCommandManager.UpdateItemText(MetadataCommands.ResourceFile, text);
            return true;
        }

        /// <summary>
        /// The main execute function for this command which resources the currently selected 
        /// file.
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

            ProjectDocumentItem doc = documentService.ActiveDocument as ProjectDocumentItem;
            if (doc == null || doc.FileNode == null || doc.FileNode.ParentProject == null)
            {
                return;
            }

            LORVIVIO.Project.Model.Project project = doc.FileNode.ParentProject.Model as LORVIVIO.Project.Model.Project;
            // The converter path comes from the project's "ResourceConverter" property, resolved
            // to a full path.
            string resourceExecutable = project.GetPropertyAsFullPath("ResourceConverter");
            FileInfo resourceExecutableInfo = new FileInfo(resourceExecutable);
            // Checked before start so a missing converter shows a message box instead of
            // Process.Start throwing.
            if (!resourceExecutableInfo.Exists)
            {
                messageService.ShowStandardErrorBox(string.Format("Unable to resource as the specified converter doesn't exist {0}", resourceExecutable), null);
                return;
            }

            StringBuilder arguments = new StringBuilder();
            // Arguments are one string, each prefixed with a space, so the result begins with a
            // space before --rebuild.
            arguments.Append(" --rebuild");
            arguments.Append(" --no-content");
            // The document path is wrapped in quotes so paths containing spaces arrive as one
            // argument.
            arguments.AppendFormat(" \"{0}\"", Path.GetFullPath(doc.FullPath));
            ProcessStartInfo processInfo = new ProcessStartInfo(resourceExecutable, arguments.ToString());
            // The process handle is released at once, so exit code and output are not observed
            // here.
            Process.Start(processInfo)?.Dispose();
        }
#endregion // ButtonAction<ProjectCommandArgs> Overrides
    } // ResourceFileAction
} // LORVIVIO.Metadata.Commands
