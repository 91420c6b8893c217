using LORVIVIO.Base.Command;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.ViewModel;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.ViewModel.Definitions;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using LORVIVIO.Editor.Controls;
namespace MetadataEditor.Commands
{
    /// <summary>
    /// The command to open an entry from the MRU list.
    /// </summary>
    public class OpenRecentProjectAction : MruCommandAction<ProjectCommandArgs>
    {
        #region Fields
        /// <summary>
        /// Private reference to an instance of OpenCollectionAction.
        /// </summary>
        private OpenCollectionAction _openCollectionAction;
        #endregion //Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the OpenRecentProjectAction class.
        /// </summary>
        /// <param name="resolver">
        /// The resolver that provides the command parameter.
        /// </param>
        /// <param name="openCollectionAction">
        /// The action used to open entries that are not projects.
        /// </param>
        public OpenRecentProjectAction(ProjectCommandResolver resolver, OpenCollectionAction openCollectionAction)
            : base(new ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
            _openCollectionAction = openCollectionAction;
        }
        #endregion //Constructor

        #region Overrides
        /// <summary>
        /// Determines whether the specified path can be executed.
        /// </summary>
        /// <param name="args">
        /// The project command args that we want to know if this action can be executed with.
        /// </param>
        /// <param name="path">
        /// The string to check if this action can be executed on.
        /// </param>
        /// <param name="additional">
        /// Additional parameters
        /// </param>
        /// <returns>
        /// True if this action can be invoked on the specified path; otherwise, false.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args, string path, String[] additional)
        {
            // Only needs a collection node; the path and additional values are not checked here,
            // so Execute must cope with whatever the MRU entry holds.
            if (args == null)
            {
                return false;
            }

            if (args.CollectionNode == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the specified path and loads it into the UI as a project.
        /// </summary>
        /// <param name="args">
        /// The project command args that this action is being executed on.
        /// </param>
        /// <param name="path">
        /// The string to execute this action on.
        /// </param>
        /// <param name="additional">
        /// Additional parameters
        /// </param>
        public override void Execute(ProjectCommandArgs args, string path, String[] additional)
        {
            // MRU entries tagged "Project" are opened as a single project inside a fresh
            // collection; every other entry is handed to the collection action.
            if(additional.Length > 0 && additional[0] == "Project")
            {
                // Work out what node we are add the item too
                IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
                ProjectCollectionNode collectionNode = args.CollectionNode;
                // Falls back to the collection node when the selection is empty, cannot take
                // projects, or holds more than one node.
                if (node == null || !node.CanHaveProjectsAdded || args.SelectionCount > 1)
                {
                    node = args.CollectionNode;
                }
                string fullPath = path;
                string extension = Path.GetExtension(fullPath);
                ProjectDefinition definition = null;
                StringComparison comparer = StringComparison.OrdinalIgnoreCase;
                // The project type is picked by file extension, compared case-insensitively, so
                // ".METAPROJ" matches ".metaproj".
                foreach (ProjectDefinition current in collectionNode.Definition.ProjectDefinitions)
                {
                    if (String.Equals(current.Extension, extension, comparer))
                    {
                        definition = current;
                        break;
                    }
                }
                // No definition claims this extension, so nothing is closed or opened.
                if (definition == null)
                {
                    return;
                }
                
                // The current collection is closed before the project is added, so the reopened
                // project replaces what was open.
                CloseCollectionAction action = new CloseCollectionAction(ServiceProvider);
                if( action.CanExecute(args) )
                {
                    action.Execute(args);
                }

                // The model item must exist before the node is bound to it, and the node must have
                // its parent and model before Load runs.
                ProjectItem item = collectionNode.Model.AddNewProjectItem("Project", fullPath);
                ProjectNode projectNode = definition.CreateProjectNode();
                projectNode.SetParentAndModel(collectionNode, item);
                collectionNode.AddChild(projectNode);

                projectNode.Load();
                // The collection was never saved to disk, so it is marked modified and temporary
                // and named after the project file.
                collectionNode.IsModified = true;
                collectionNode.Loaded = true;
                collectionNode.IsTemporaryFile = true;
                collectionNode.Name = Path.GetFileNameWithoutExtension(fullPath);

                // Re-adds the path under the "Project" tag so the next reopen takes this same
                // branch.
                RsApplication app = Application.Current as RsApplication;
                if (app != null)
                {
                    app.AddToMruList("Projects and Collections", fullPath, "Project" );
                }
            }
            else
            {
                _openCollectionAction.Execute(args, path);
            }
        }
        #endregion //Overrides
    } // OpenRecentProjectAction
} // MetadataEditor.Commands
