/*
 * Creates a new file from an item template and adds it to the one project that the current
 * selection belongs to. ProjectSelection and GetNewItemsParent choose the project and the target
 * folder as in the other add actions. Execute then loops on the new-item selector until the user
 * names a path that is free, or agrees to overwrite an existing file that the project does not
 * contain. The template bytes get their variables replaced, are written to disk, and only then is
 * the file node added to the project.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Interop.Microsoft.Windows;
using LORVIVIO.Project.Commands.Resources;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents a script command, that when executed, adds a new project item to the hierarchy by
    /// showing a new item dialog box first asking the user for new item parameters.
    /// </summary>
    public sealed class AddNewItemAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="AddNewItemAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddNewItemAction(ProjectCommandResolver resolver)
            : base(new ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }
        #endregion Constructors

        #region Methods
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

            // Enabled only when the whole selection lies in exactly one project that accepts
            // items.
            List<ProjectNode> projects = ProjectSelection(args.SelectedNodes);
            if (projects.Count != 1 || !projects[0].CanHaveItemsAdded)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// When implemented by a derived class, defines the method to run when this script is run.
        /// </summary>
        /// <param name="args">The arguments to this execution.</param>
        public override void Execute(ProjectCommandArgs args)
        {
            // Both services are required; without either one, nothing happens.
            IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
            IProjectAddViewService projectAddService = GetService<IProjectAddViewService>();
            if (messageBoxService == null || projectAddService == null)
            {
                return;
            }

            List<ProjectNode> projects = ProjectSelection(args.SelectedNodes);
            ProjectNode project = projects.FirstOrDefault();
            if (projects.Count != 1 || !project.CanHaveItemsAdded)
            {
                return;
            }

            // The first selected node is used when every selected node accepts items; otherwise
            // the project node is the parent.
            IHierarchyNode folder = GetNewItemsParent(args.SelectedNodes);
            if (folder == null)
            {
                folder = project;
            }

            if (folder == null)
            {
                return;
            }

            // The scope's directory is both the selector's starting folder and the base for the
            // stored relative path.
            IProjectItemScope scope = project.Model as IProjectItemScope;
            if (scope == null)
            {
                return;
            }

            ProjectItemDefinition definition = null;
            string fullFilePath = null;

            // rootDir stays fixed for computing the relative path, while initialDirectory and
            // initialFileName are updated to the user's last choice each time the selector is
            // shown again.
            string rootDir = scope.DirectoryPath;
            string initialDirectory = scope.DirectoryPath;
            string initialFileName = null;
            // The loop ends only when the path does not exist yet, or when the user agrees to
            // overwrite it.
            while (true)
            {
                projectAddService.ShowNewItemSelector(
                    project, initialDirectory, initialFileName, out definition, out fullFilePath);

                // A missing definition or a blank path means the user backed out, so the action
                // cancels.
                if (definition == null || String.IsNullOrWhiteSpace(fullFilePath))
                {
                    throw new OperationCanceledException();
                }

                FileInfo fileInfo = new FileInfo(fullFilePath);
                // A path not on disk goes straight to creation.
                if (fileInfo.Exists == false)
                {
                    break;
                }

                string fileName = Path.GetFileName(fullFilePath);
                // A file the project already shows as a node cannot be added again, so the user is
                // told and asked to choose anew.
                IHierarchyNode existingNode = project.FindNodeWithFullPath(fullFilePath);
                if (existingNode != null)
                {
                    messageBoxService.ShowStandardErrorBox(
                        StringTable.AddExistingOpenedFileMsg.FormatInvariant(fileName), null);

                    initialDirectory = Path.GetDirectoryName(fullFilePath);
                    initialFileName = Path.GetFileName(fullFilePath);
                    continue;
                }

                // The file exists but is not in the project: Yes overwrites it, No reports an
                // error and reopens the selector, and Cancel stops. Any other result loops again
                // with an unchanged starting point.
                MessageBoxResult result = messageBoxService.Show(
                    StringTable.AddExistingFileWarningMsg.FormatInvariant(fileName),
                    null,
                    MessageBoxButton.YesNoCancel,
                    MessageBoxImage.Exclamation,
                    MessageBoxResult.Yes);

                if (result == MessageBoxResult.No)
                {
                    messageBoxService.ShowStandardErrorBox(
                        StringTable.AddExistingFileErrorMsg.FormatInvariant(fileName), null);

                    initialDirectory = Path.GetDirectoryName(fullFilePath);
                    initialFileName = Path.GetFileName(fullFilePath);
                }
                else if (result == MessageBoxResult.Yes)
                {
                    // Clearing the read-only flag lets the FileStream below open the existing file
                    // for writing.
                    fileInfo.IsReadOnly = false;
                    break;
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    throw new OperationCanceledException();
                }
            }

            // When no relative path can be made, the full path is stored instead.
            string relativePath = Shlwapi.MakeRelativeFromDirectoryToFile(rootDir, fullFilePath);
            if (relativePath == string.Empty)
            {
                relativePath = fullFilePath;
            }

            // If the scope already holds this path, nothing is written or added.
            if (scope.Find(relativePath) != null)
            {
                return;
            }

            // The template is passed by ref, so ReplaceVariables can supply the final bytes; a
            // failure cancels before any folder or file is created.
            byte[] contentToWrite = definition.Template;
            if (!definition.ReplaceVariables(ref contentToWrite, fullFilePath))
            {
                throw new OperationCanceledException();
            }

            if (System.IO.Directory.Exists(Path.GetDirectoryName(fullFilePath)) == false)
            {
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(fullFilePath));
            }

            // OpenOrCreate followed by SetLength(0) empties an existing file, so overwriting a
            // longer file leaves none of its old bytes behind; null content gives an empty file.
            using (FileStream fileStream = new FileStream(fullFilePath, System.IO.FileMode.OpenOrCreate))
            {
                fileStream.SetLength(0);
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    if (contentToWrite != null)
                    {
                        writer.Write(contentToWrite);
                    }

                    writer.Flush();
                    writer.Close();
                }
            }

            // The node is added only after the file has been written, under the chosen folder.
            IHierarchyNode node = project.AddNewFile(folder, relativePath);
            if (args.NodeSelectionDelegate != null)
            {
                args.NodeSelectionDelegate(node);
            }
        }

        /// <summary>
        /// Gives each distinct parent project of the selection once; nodes without a project are
        /// ignored, and a null selection gives an empty list.
        /// </summary>
        private List<ProjectNode> ProjectSelection(IEnumerable<IHierarchyNode> selection)
        {
            List<ProjectNode> list = new List<ProjectNode>();
            if (selection == null)
            {
                return list;
            }

            foreach (IHierarchyNode node in selection)
            {
                ProjectNode project = node.ParentProject;
                if (project != null && !list.Contains(project))
                {
                    list.Add(project);
                }
            }

            return list;
        }

        private IHierarchyNode GetNewItemsParent(IEnumerable<IHierarchyNode> items)
        {
            // Holds the first non-null node. If any node cannot take items, the result is null and
            // the caller falls back to the project; for example, [FolderA, FolderB] gives FolderA.
            IHierarchyNode sharedFolder = null;
            foreach (IHierarchyNode node in items)
            {
                if (node == null)
                {
                    continue;
                }

                if (!node.CanHaveItemsAdded)
                {
                    return null;
                }

                if (sharedFolder == null)
                {
                    sharedFolder = node;
                }
            }
            return sharedFolder;
        }
        #endregion Methods
    } // LORVIVIO.Project.Commands.AddNewItemAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
