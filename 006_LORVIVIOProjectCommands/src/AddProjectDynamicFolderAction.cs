using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Interop.Microsoft.Windows;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents a script command, that when executed, adds a dynamic folder to the selected
    /// project by showing a dialog box first asking the user for the folder parameters.
    /// </summary>
    public sealed class AddProjectDynamicFolderAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AddProjectDynamicFolderAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddProjectDynamicFolderAction(ProjectCommandResolver resolver)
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

            // Enabled only for exactly one selected project that has loaded.
            if (args.SelectedNodes != null && args.SelectionCount == 1)
            {
                IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
                if (node is ProjectNode)
                {
                    return ((ProjectNode)node).Loaded;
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
            ProjectNode project = args.SelectedNodes.FirstOrDefault() as ProjectNode;
            if (project == null || project.Loaded == false)
            {
                return;
            }

            ICommonDialogService dialogService = this.GetService<ICommonDialogService>();
            if (dialogService == null)
            {
                return;
            }

            IMessageBoxService messageBox = this.GetService<IMessageBoxService>();
            if (messageBox == null)
            {
                return;
            }

            IProjectAddViewService projectAddService = GetService<IProjectAddViewService>();
            if (projectAddService == null)
            {
                return;
            }

            String selectedFolderPath = null;
            String selectedFolderFilter = null;
            Boolean recurseFolders = false;
            if (!projectAddService.ShowAddNewDynamicFolder(
                dialogService, out selectedFolderPath, out selectedFolderFilter, out recurseFolders))
            {
                throw new OperationCanceledException();
            }

            List<ProjectDynamicFolderNode> dynamicFolders = new List<ProjectDynamicFolderNode>();
            // Collects the project's dynamic folders first, then checks the new folder against
            // each of them.
            foreach (IHierarchyNode child in project.GetChildren(true))
            {
                if (child is ProjectDynamicFolderNode)
                {
                    dynamicFolders.Add((ProjectDynamicFolderNode)child);
                }
            }

            foreach (ProjectDynamicFolderNode existingFolder in dynamicFolders)
            {
                String existingPath = existingFolder.Model.GetMetadata("FullPath");
                Boolean existingRecurse = existingFolder.Model.GetMetadataAsBool("Recursive", false);

                // Paths are compared ignoring case, and a folder lies under another only past a
                // separator, so "C:\a" does not cover "C:\ab".
                if (String.Equals(existingPath, selectedFolderPath, StringComparison.OrdinalIgnoreCase))
                {
                    messageBox.Show(String.Format("The folder '{0}' has already been included in this project.", selectedFolderPath));
                    return;
                }

                // A recursive folder may not cover one already added.
                if (recurseFolders && existingPath.StartsWith(selectedFolderPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    messageBox.Show(String.Format("Cannot add this folder with recursion as the folder '{0}' has already been added", existingPath));
                    return;
                }

                // A folder already covered by an existing recursive folder is refused.
                if (existingRecurse && selectedFolderPath.StartsWith(existingPath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    messageBox.Show(String.Format("The folder '{0}' has already been included in this project.", selectedFolderPath));
                    return;
                }
            }

            ProjectDynamicFolderNode node = project.AddNewDynamicFolder(selectedFolderPath, selectedFolderFilter, recurseFolders);
            node.ModifiedScopeNode.IsModified = true;
            if (args.NodeSelectionDelegate != null)
            {
                args.NodeSelectionDelegate(node);
            }

            // Files are read in only after the folder node exists, as ProcessFiles reads its
            // metadata.
            ProcessFiles(node);
        }

        /// <summary>
        /// Processes the files within the folder specified by the given dynamic folder and modifies
        /// the project by creating new file nodes.
        /// </summary>
        /// <param name="folder">
        /// The folder that this method should process the files in.
        /// </param>
        private void ProcessFiles(ProjectDynamicFolderNode folder)
        {
            ProjectNode project = folder.ParentProject;
            String path = folder.Model.GetMetadata("FullPath");
            String filters = folder.Model.GetMetadata("Filters");
            Boolean recurse = folder.Model.GetMetadataAsBool("Recursive", false);

            // No filter means every file is included.
            if (String.IsNullOrWhiteSpace(filters))
            {
                filters = "*.*";
            }

            List<String> filePaths = new List<String>();
            // Filters are split on ';'; a file matching two patterns is listed twice.
            foreach (String filter in filters.Split(';'))
            {
                if (!String.IsNullOrWhiteSpace(filter))
                {
                    filePaths.AddRange(Directory.GetFiles(path, filter));
                }
            }

            IProjectItemScope scope = project.Model as IProjectItemScope;
            String initDir = scope.DirectoryPath;
            foreach (String filePath in filePaths)
            {
                String relativePath = Shlwapi.MakeRelativeFromDirectoryToFile(initDir, filePath);
                // A file already in the project is removed from where it is and re-added under
                // this dynamic folder.
                LORVIVIO.Project.Model.ProjectItem existing = scope.Find(relativePath);
                if (existing != null)
                {
                    // Update this node
                    IHierarchyNode dynamicNode = null;
                    foreach (IHierarchyNode child in project.GetChildren(true))
                    {
                        if (Object.ReferenceEquals(child.ProjectItem, existing))
                        {
                            dynamicNode = child;
                            break;
                        }
                    }

                    if (dynamicNode != null)
                    {
                        // Remove existing as now the new one will have different metadata?
                        dynamicNode.Parent.ModifiedScopeNode.IsModified = true;
                        dynamicNode.Parent.RemoveChild(dynamicNode);
                        scope.RemoveProjectItem(existing);
                    }
                }

                project.AddNewFile(folder, relativePath);
            }

            // Each subdirectory becomes a recursive dynamic folder of its own and is processed the
            // same way, with the same filters.
            if (recurse)
            {
                String[] directoryPaths = Directory.GetDirectories(path);
                foreach (String directoryPath in directoryPaths)
                {
                    ProjectDynamicFolderNode newDynamicFolder = folder.AddNewDynamicFolder(directoryPath, filters, true);
                    ProcessFiles(newDynamicFolder);
                }
            }
        }
    } // LORVIVIO.Project.Commands.AddProjectDynamicFolderAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
