/*
 * Opens a property editor document for the project that owns the first selected node.
 * ProjectSelection maps the selected nodes to their distinct parent projects in selection order.
 * CanExecute requires the first of these to be loaded. Execute either selects a project document
 * that is already open for the project file or builds a new ProjectDocumentItem whose content
 * comes from CreatePropertyContent. That item goes into the last active or first document pane.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.Commands.Resources;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenProjectPropertiesAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenProjectPropertiesAction(ProjectCommandResolver resolver)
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
            if (args == null)
            {
                return false;
            }

            // Selecting any node inside a project, such as a file, enables the command for that
            // project, provided the project is loaded.
            ProjectNode projectNode = ProjectSelection(args.SelectedNodes).FirstOrDefault();
            if (projectNode != null && projectNode.Loaded)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {      
            IMessageBoxService messageBoxService = this.GetService<IMessageBoxService>();
            if (messageBoxService == null)
            {
                return;
            }

            // Get the build file for the selected project.
            ProjectNode projectNode = ProjectSelection(args.SelectedNodes).FirstOrDefault();
            // Execute reads projectNode without a null check, so it relies on CanExecute having
            // returned true for the same selection.
            string path = projectNode.ProjectItem.GetMetadata("FullPath");
            // A project without a full path ends the command silently.
            if (path == null)
            {
                return;
            }
            
            // Is the file already open?
            foreach (DocumentItem item in args.OpenedDocuments)
            {
                ProjectDocumentItem projectDocumentItem = item as ProjectDocumentItem;
                // Only project documents are compared; other opened documents are passed over.
                if (projectDocumentItem != null && String.Equals(projectDocumentItem.FullPath, path))
                {
                    item.IsSelected = true;
                    return;
                }
            }

            // The last active pane is preferred and the first pane is the fallback; with neither,
            // nothing is opened.
            DocumentPane pane = args.ViewSite.LastActiveDocumentPane;
            if (pane == null)
            {
                pane = args.ViewSite.FirstDocumentPane;
                if (pane == null)
                {
                    return;
                }
            }

            // A missing project file is reported and no document is created.
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Exists)
            {
                messageBoxService.ShowStandardErrorBox(StringTable.FileMissingMsg.FormatInvariant(path), null);
                return;
            }

            // Create the document.
            FileNode fileNode = projectNode;
            // The project node itself serves as the document's file node.
            ProjectDocumentItem documentItem = new ProjectDocumentItem(pane, path, fileNode);
            try
            {
                // The property content uses the document's undo engine; if creation throws, the
                // error is shown with the exception message and the document is never inserted.
                documentItem.Content = projectNode.CreatePropertyContent(documentItem.UndoEngine);
            }
            catch (Exception ex)
            {
                messageBoxService.ShowStandardErrorBox(StringTable.FailedFileParsing.FormatInvariant(path, ex.Message), null);
                return;
            }

            documentItem.IsReadOnly = fileInfo.IsReadOnly;
            documentItem.IsSelected = true;
            // The new document is selected and appended as the pane's last child.
            pane.InsertChild(pane.Children.Count, documentItem);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        private List<ProjectNode> ProjectSelection(IEnumerable<IHierarchyNode> selection)
        {
            // A null selection gives an empty list, so FirstOrDefault returns null and CanExecute
            // returns false.
            List<ProjectNode> projects = new List<ProjectNode>();
            if (selection == null)
            {
                return projects;
            }

            foreach (IHierarchyNode node in selection)
            {
                ProjectNode parent = node.ParentProject;
                // The Contains check keeps each project once in first-seen order: two files of
                // project A and one of project B give [A, B]. Nodes with no parent project are
                // skipped.
                if (parent != null && !projects.Contains(parent))
                {
                    projects.Add(parent);
                }
            }
            return projects;
        }
    } // LORVIVIO.Project.Commands.OpenProjectPropertiesAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
