using System;
using System.IO;
using System.Linq;
using System.Windows;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Interop.Microsoft.Windows;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Represents a script command, that when executed, adds a new project to the collection by
    /// showing a new project dialog box first asking the user for new project parameters.
    /// </summary>
    public sealed class AddNewProjectAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AddNewProjectAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddNewProjectAction(ProjectCommandResolver resolver)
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
            if (args == null || args.CollectionNode == null || !args.CollectionNode.Loaded)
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
            // Work out whether we can use one of the already selected folders to
            // use for our parent folder
            IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
            ProjectCollectionNode collection = args.CollectionNode;
            // Falls back to the collection root when the first node cannot take projects or more
            // than one node is selected.
            if (node == null || !node.CanHaveProjectsAdded || args.SelectionCount > 1)
            {
                node = args.CollectionNode;
            }

            IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
            IProjectAddViewService projectAddService = GetService<IProjectAddViewService>();
            if (messageBoxService == null || projectAddService == null)
            {
                return;
            }

            IProjectItemScope scope = node.Model as IProjectItemScope;
            if (scope == null)
            {
                scope = node.ProjectItemScope;
                if (scope == null)
                {
                    return;
                }
            }

            if (collection == null || collection.Definition == null)
            {
                return;
            }

            // Warns instead of opening a selector that would have nothing to offer.
            if (collection.Definition.ProjectDefinitions.Count == 0)
            {
                messageBoxService.Show(
                    "No projects have been defined for this collection type",
                    null,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            string initialDirectory = scope.DirectoryPath;
            ProjectDefinition definition = null;
            string projectFilePath = null;
            projectAddService.ShowNewProjectSelector(collection, initialDirectory, out definition, out projectFilePath);
            // An empty definition or path from the selector is taken as cancellation.
            if (definition == null || String.IsNullOrWhiteSpace(projectFilePath))
            {
                throw new OperationCanceledException();
            }

            byte[] contentsToWrite = definition.Template;
            // A failed variable replacement cancels before the project item is created or the file
            // is written.
            if (!definition.ReplaceVariables(ref contentsToWrite, projectFilePath))
            {
                throw new OperationCanceledException();
            }

            // The project item is stored under a path relative to the collection, or under the
            // path as the selector returned it when no relative path can be made.
            string relativePath = Shlwapi.MakeRelativeFromDirectoryToFile(collection.Model.DirectoryPath, projectFilePath);
            ProjectItem newProjectItem = collection.Model.AddNewProjectItem(
                "Project", relativePath == string.Empty ? projectFilePath : relativePath);
            if ((node is ProjectCollectionNode) == false)
            {
                newProjectItem.SetMetadata("Filter", node.Include, MetadataLevel.None);
            }

            ProjectNode projNode = definition.CreateProjectNode();
            projNode.SetParentAndModel(node, newProjectItem);

            if (Directory.Exists(Path.GetDirectoryName(projectFilePath)) == false)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(projectFilePath));
            }

            // OpenOrCreate followed by SetLength(0) truncates an existing project file before
            // writing the template.
            using (FileStream fileStream = new FileStream(projectFilePath, System.IO.FileMode.OpenOrCreate))
            {
                fileStream.SetLength(0);
                using (BinaryWriter writer = new BinaryWriter(fileStream))
                {
                    if (contentsToWrite != null)
                    {
                        writer.Write(contentsToWrite);
                    }

                    writer.Flush();
                    writer.Close();
                }
            }

            // The node is attached and marked modified before loading so a failing load still
            // leaves it in the tree.
            node.AddChild(projNode);
            projNode.ModifiedScopeNode.IsModified = true;

            if (args.NodeSelectionDelegate != null)
            {
                args.NodeSelectionDelegate(projNode);
            }

            projNode.Load();
        }
    } // LORVIVIO.Project.Commands.AddNewProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
