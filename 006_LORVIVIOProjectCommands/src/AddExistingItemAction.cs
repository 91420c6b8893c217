/*
 * Adds files the user picks in an open-file dialog to the one project that the current selection
 * belongs to. CanExecute and Execute both reduce the selection to distinct parent projects with
 * ProjectSelection. Execute picks a target folder with GetNewItemsParent and a dialog filter with
 * GetOpenFilter. Files whose item definition needs updating are first put to the user file by
 * file, and those they accept go through the progress window. Each remaining path is then stored
 * relative to the project directory and added unless the project already has it.
 */
using System;
using System.Collections.Generic;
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
    /// Represents a script command, that when executed, adds existing files to the selected
    /// project by showing an open file dialog box first asking the user for the files.
    /// </summary>
    public sealed class AddExistingItemAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="AddExistingItemAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The parameter resolver delegate this action uses to get the necessary parameters.
        /// </param>
        public AddExistingItemAction(ProjectCommandResolver resolver)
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

            // The action is enabled only when every selected node lies in one and the same
            // project, and that project accepts items; a null or empty selection yields zero
            // projects.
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
            // All three services are required; if any one is missing, execution ends quietly with
            // nothing added.
            ICommonDialogService commonDialogService = GetService<ICommonDialogService>();
            IMessageBoxService messageBoxService = GetService<IMessageBoxService>();
            IProjectAddViewService projectAddService = GetService<IProjectAddViewService>();
            if (commonDialogService == null || messageBoxService == null || projectAddService == null)
            {
                return;
            }

            // The CanExecute test is repeated here, so nothing is added unless the selection still
            // lies in exactly one project that accepts items.
            List<ProjectNode> projects = ProjectSelection(args.SelectedNodes);
            ProjectNode project = projects.FirstOrDefault();
            if (projects.Count != 1 || !project.CanHaveItemsAdded)
            {
                return;
            }

            // The first selected node is the target when every selected node accepts items;
            // otherwise the project node itself receives the files.
            IHierarchyNode folder = GetNewItemsParent(args.SelectedNodes);
            if (folder == null)
            {
                folder = project;
            }

            if (folder == null)
            {
                return;
            }

            // The project model must be an item scope, because its DirectoryPath seeds the dialog
            // and is the base for relative paths, and its Find detects duplicates.
            IProjectItemScope scope = project.Model as IProjectItemScope;
            if (scope == null)
            {
                return;
            }

            // Without a project definition there is no filter, and no dialog is shown.
            string filter = GetOpenFilter(project);
            if (filter == null)
            {
                return;
            }

            string[] paths = null;
            string initDir = scope.DirectoryPath;
            // Dismissing the dialog cancels through an exception before anything is added.
            if (!commonDialogService.ShowOpenFile(initDir, null, filter, 0, out paths))
            {
                throw new OperationCanceledException();
            }

            // These flags remember a "yes to all" or "no to all" answer, so later files that need
            // updating get the same answer without another prompt.
            bool applyToAll = false;
            bool skipAll = false;
            List<string> pathsToAdd = new List<string>();
            List<string> updatePaths = new List<string>();
            for (int n = 0; n < paths.Length; n++)
            {
                string path = paths[n];
                string extension = System.IO.Path.GetExtension(path);
                ProjectItemDefinition definition = project.Definition.GetItemDefinition(extension);
                IRequiresUpdatingDefinition updatingDefinition = definition as IRequiresUpdatingDefinition;
                // A file is queued without a prompt when its definition is not an updating
                // definition, which includes an extension with no definition, because the cast
                // then yields null.
                if (updatingDefinition == null)
                {
                    pathsToAdd.Add(path);
                    continue;
                }

                bool updateFile = false;
                if (applyToAll)
                {
                    updateFile = true;
                }
                else if (skipAll)
                {
                    updateFile = false;
                }
                else
                {
                    // Button ids 1 to 5 are the result values tested below; any other result
                    // leaves updateFile false, so that file is skipped.
                    IMessageBox msgBox = messageBoxService.CreateMessageBox();
                    msgBox.Text = StringTable.UpdateMsg.FormatInvariant(path);
                    msgBox.AddButton(StringTable.UpdateYesButtonContent, 1, true, false);
                    msgBox.AddButton(StringTable.UpdateYesToAllButtonContent, 2, false, false);
                    msgBox.AddButton(StringTable.UpdateNoButtonContent, 3, false, false);
                    msgBox.AddButton(StringTable.UpdateNoToAllButtonContent, 4, false, false);
                    msgBox.AddButton(StringTable.UpdateCancelButtonContent, 5, false, true);
                    long result = msgBox.ShowMessageBox();

                    if (result == 1)
                    {
                        updateFile = true;
                    }
                    else if (result == 2)
                    {
                        applyToAll = true;
                        updateFile = true;
                    }
                    else if (result == 3)
                    {
                        updateFile = false;
                    }
                    else if (result == 4)
                    {
                        skipAll = true;
                        updateFile = false;
                    }
                    else if (result == 5)
                    {
                        // Cancel abandons the whole batch, and because adding only starts after
                        // this loop, no file from the batch has been added yet.
                        throw new OperationCanceledException();
                    }
                }

                if (updateFile)
                {
                    updatePaths.Add(path);
                }
            }

            if (updatePaths.Count > 0)
            {
                // For files sent to be updated, only the paths the progress window returns are
                // added.
                pathsToAdd.AddRange(projectAddService.ShowFileUpdatingProgressWindow(project, updatePaths));
            }

            foreach (string path in pathsToAdd)
            {
                // Each path is stored relative to the project directory; when no relative form
                // comes back (blank), the absolute path is kept.
                string relativePath = Shlwapi.MakeRelativeFromDirectoryToFile(initDir, path);
                if (System.String.IsNullOrWhiteSpace(relativePath))
                {
                    relativePath = path;
                }

                // A file the project already holds is skipped silently, so picking it again adds
                // nothing.
                if (scope.Find(relativePath) != null)
                {
                    continue;
                }

                IHierarchyNode node = project.AddNewFile(folder, relativePath);
                // Each newly added node is passed to the selection delegate when one is supplied.
                if (node != null && args.NodeSelectionDelegate != null)
                {
                    args.NodeSelectionDelegate(node);
                }
            }
        }

        /// <summary>
        /// Returns each selected node's parent project once, in first-seen order, and ignores nodes
        /// with no parent project; a null selection gives an empty list.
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
            // Holds the first non-null node. Null items are skipped, and any node that cannot take
            // items makes the whole result null; for example, [FolderA, FolderB] gives FolderA,
            // while [FolderA, a node that refuses items] gives null, so the caller falls back to
            // the project.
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

        private string GetOpenFilter(ProjectNode project)
        {
            // A missing definition returns null, which makes Execute stop before showing the
            // dialog.
            ProjectDefinition definition = project.Definition;
            if (definition == null)
            {
                return null;
            }

            return definition.NewItemFilter;
        }
        #endregion Methods
    } // LORVIVIO.Project.Commands.AddExistingItemAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
