using System.Linq;
using LORVIVIO.Editor;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents a script command, that when executed, adds a new project folder underneath
    /// the selected node and starts renaming it.
    /// </summary>
    public sealed class AddProjectFolderAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AddProjectFolderAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddProjectFolderAction(ProjectCommandResolver resolver)
            : base(new ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }

        /// <summary>
        /// When implemented by a derived class, defines the method that determines whether this
        /// action can execute.
        /// </summary>
        /// <param name="args">
        /// The arguments to this execution. If a parameter resolver delegate was assigned to this
        /// action; this parameter will never be null.
        /// </param>
        /// <returns>True if the action can currently execute; otherwise, false.</returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            if (args == null)
            {
                return false;
            }

            if (args.SelectedNodes != null && args.SelectionCount == 1)
            {
                IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
                // Enabled only for exactly one selected node that accepts project folders.
                if (node != null && node.CanHaveProjectFoldersAdded)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When implemented by a derived class, defines the method to run when this script is run.
        /// </summary>
        /// <param name="args">The arguments to this execution.</param>
        public override void Execute(ProjectCommandArgs args)
        {
            // Relies on CanExecute having checked the selection, as SelectedNodes is not
            // null-checked here.
            IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
            if (node == null)
            {
                return;
            }

            // The folder is marked modified before selection and rename so the change is recorded
            // even if the rename is abandoned.
            IHierarchyNode newFolder = node.AddNewFolder();
            newFolder.ModifiedScopeNode.IsModified = true;
            if (args.NodeSelectionDelegate != null)
            {
                args.NodeSelectionDelegate(newFolder);
            }

            // Rename is started after selection so it acts on the newly selected folder.
            if (args.NodeRenameDelegate != null)
            {
                args.NodeRenameDelegate(newFolder);
            }
        }
    } // LORVIVIO.Project.Commands.AddProjectFolderAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
