/*
 * Adds an existing project file to the collection. Execute builds an open-file filter from the
 * distinct filters of the collection's project definitions and lets the user pick a file. It
 * chooses the first definition whose extension matches the file's. It then closes the current
 * collection if allowed, adds a model item and a project node, loads it and marks the collection
 * loaded, temporary and named after the file. ProjectOpened carries the new node and its path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Editor;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.Commands.Resources;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenProjectAction :
        LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ProjectOpenedEventArgs> ProjectOpened;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenProjectAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            // Only a null argument disables the command; the collection node is used in Execute
            // without a check here.
            if (args == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {
            IHierarchyNode parent = args.SelectedNodes.FirstOrDefault();
            ProjectCollectionNode node = args.CollectionNode;
            if (parent == null || !parent.CanHaveProjectsAdded || args.SelectionCount > 1)
            {
                parent = args.CollectionNode;
            }

            ICommonDialogService dialogService = this.GetService<ICommonDialogService>();
            if (dialogService == null)
            {
                return;
            }

            // The set drops duplicates, so two definitions sharing one filter string contribute it
            // once.
            HashSet<String> filters = new HashSet<String>();
            foreach (LORVIVIO.Project.ViewModel.Definitions.ProjectDefinition definition in node.Definition.ProjectDefinitions)
            {
                filters.Add(definition.Filter);
            }

            String dialogFilter = null;
            // The catch-all entry is only added for more than one distinct filter. For example,
            // "A|*.a" and "B|*.b" give "All Project Files (*.*)|*.*|A|*.a|B|*.b", while a single
            // filter is used alone.
            if (filters.Count > 1)
            {
                dialogFilter = "All Project Files (*.*)|*.*|";
            }
            dialogFilter += String.Join("|", filters);

            String path = null;
            // Index 0 preselects the first filter entry; cancelling throws
            // OperationCanceledException.
            if (!dialogService.ShowOpenFile(null, null, dialogFilter, 0, out path))
            {
                throw new OperationCanceledException();
            }

            // Definitions are compared ignoring case, so "Game.PROJ" and "game.proj" give the same
            // result, and the first matching definition wins.
            String extension = Path.GetExtension(path);
            LORVIVIO.Project.ViewModel.Definitions.ProjectDefinition projectDefinition = null;
            StringComparison comparer = StringComparison.OrdinalIgnoreCase;
            foreach (LORVIVIO.Project.ViewModel.Definitions.ProjectDefinition definition in node.Definition.ProjectDefinitions)
            {
                if (String.Equals(definition.Extension, extension, comparer))
                {
                    projectDefinition = definition;
                    break;
                }
            }

            // A file with no matching definition ends the command silently, before the collection
            // is closed.
            if (projectDefinition == null)
            {
                return;
            }

            CloseCollectionAction closeAction = new CloseCollectionAction(this.ServiceProvider);
            if (closeAction.CanExecute(args))
            {
                closeAction.Execute(args);
            }

            LORVIVIO.Project.Model.ProjectItem projectItem = node.Model.AddNewProjectItem("Project", path);
            LORVIVIO.Project.ViewModel.ProjectNode newProject = projectDefinition.CreateProjectNode();
            newProject.SetParentAndModel(node, projectItem);
            node.AddChild(newProject);
            newProject.Load();
            node.IsModified = true;
            // Unlike the memory-file case of CreateNewProjectAction, opening always makes the
            // collection loaded and temporary, named after the project file.
            node.Loaded = true;
            node.IsTemporaryFile = true;
            node.Name = Path.GetFileNameWithoutExtension(path);
            if (this.ProjectOpened != null)
            {
                // The event fires only after the node has been added and loaded.
                this.ProjectOpened(this, new ProjectOpenedEventArgs(newProject, path));
            }
        }
    } // LORVIVIO.Project.Commands.OpenProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
