using System;
using System.Collections.Generic;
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
    /// Represents a script command, that when executed, adds an existing project to the collection
    /// by showing an open file dialog box first asking the user for the project file.
    /// </summary>
    public sealed class AddExistingProjectAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="AddExistingProjectAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddExistingProjectAction(ProjectCommandResolver resolver)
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

            ICommonDialogService commonDialogService = GetService<ICommonDialogService>();
            if (commonDialogService == null)
            {
                return;
            }

            // Uses the node's own model as the scope if it is one, otherwise the scope the node
            // belongs to.
            IProjectItemScope scope = node.Model as IProjectItemScope;
            if (scope == null)
            {
                scope = node.ProjectItemScope;
                if (scope == null)
                {
                    return;
                }
            }

            // Setup the filter string
            HashSet<string> extensions = new HashSet<string>();
            // The set removes duplicate filters shared by several project definitions.
            foreach (ProjectDefinition projectDef in collection.Definition.ProjectDefinitions)
            {
                extensions.Add(projectDef.Filter);
            }

            string filterString = "";
            // An "All Project Files" entry is offered only when there are two or more distinct
            // filters.
            if (extensions.Count > 1)
            {
                filterString = "All Project Files (*.*)|*.*|";
            }

            filterString += string.Join("|", extensions);

            string filePath = null;
            string initDir = scope.DirectoryPath;
            if (!commonDialogService.ShowOpenFile(initDir, null, filterString, 0, out filePath))
            {
                throw new OperationCanceledException();
            }

            string relativePath = Shlwapi.MakeRelativeFromDirectoryToFile(initDir, filePath);
            if (relativePath == string.Empty)
            {
                relativePath = filePath;
            }

            ProjectItem projectItem = scope.Find(relativePath);
            // A project already in the collection is selected instead of being added again.
            if (projectItem != null)
            {
                if (args.NodeSelectionDelegate != null)
                {
                    foreach (ProjectNode proj in collection.GetProjects())
                    {
                        // Compares with case-sensitive ordinal equality, unlike the extension
                        // match below.
                        if (String.Equals(proj.Include, relativePath))
                        {
                            args.NodeSelectionDelegate(proj);
                            break;
                        }
                    }
                }

                return;
            }

            string extension = System.IO.Path.GetExtension(filePath);
            ProjectDefinition projectDefinition = null;
            StringComparison compType = StringComparison.OrdinalIgnoreCase;
            foreach (ProjectDefinition projectDef in collection.Definition.ProjectDefinitions)
            {
                if (String.Equals(projectDef.Extension, extension, compType))
                {
                    projectDefinition = projectDef;
                    break;
                }
            }

            // A file whose extension matches no project definition is ignored without a message.
            if (projectDefinition == null)
            {
                return;
            }

            ProjectItem newProjectItem = scope.AddNewProjectItem("Project", relativePath);
            if ((node is ProjectCollectionNode) == false)
            {
                // Adding under a folder rather than the collection root records that folder in the
                // "Filter" metadata.
                newProjectItem.SetMetadata("Filter", node.Include, MetadataLevel.None);
            }

            ProjectNode projNode = projectDefinition.CreateProjectNode();
            projNode.SetParentAndModel(node, newProjectItem);

            // The node is attached and marked modified before loading so a failing load still
            // leaves it in the tree.
            node.AddChild(projNode);
            projNode.ModifiedScopeNode.IsModified = true;

            if (args.NodeSelectionDelegate != null)
            {
                args.NodeSelectionDelegate(projNode);
            }

            // Loading comes last, after the node has been selected.
            projNode.Load();
        }
    } // LORVIVIO.Project.Commands.AddExistingProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
