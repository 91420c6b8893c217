/*
 * Rebuilds dynamic folders from the file system. CanExecute needs exactly one selected node. That
 * node is either a dynamic folder or a loaded project with a dynamic folder among its
 * GetChildren(false) children. Execute gathers those folders and hands each to RegenerateFolder.
 * That method clears the folder's existing children from the node tree and the item scope, then
 * lists the folder's directory with its semicolon-separated filters. It adds each matching file by
 * a path relative to the scope directory. When the Recursive metadata is true it creates a dynamic
 * subfolder per subdirectory and regenerates it the same way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LORVIVIO.Interop.Microsoft.Windows;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class RegenerateAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public RegenerateAction(ProjectCommandResolver resolver)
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

            // Multiple selections disable the command even when every node would qualify.
            if (args.SelectedNodes != null && args.SelectionCount == 1)
            {
                IHierarchyNode node = args.SelectedNodes.FirstOrDefault();
                if (node is ProjectNode)
                {
                    ProjectNode project = (ProjectNode)node;
                    if (project.Loaded)
                    {
                        foreach (IHierarchyNode child in project.GetChildren(false))
                        {
                            // A loaded project qualifies as soon as one dynamic folder child is
                            // found.
                            if (child is ProjectDynamicFolderNode)
                            {
                                return true;
                            }
                        }
                    }
                }
                else if (node is ProjectDynamicFolderNode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {
            List<ProjectDynamicFolderNode> folders = new List<ProjectDynamicFolderNode>();
            IHierarchyNode selectedNode = args.SelectedNodes.FirstOrDefault();
            // Execute does not recheck that the project is loaded; it relies on CanExecute.
            if (selectedNode is ProjectNode)
            {
                ProjectNode project = (ProjectNode)selectedNode;
                foreach (IHierarchyNode child in project.GetChildren(false))
                {
                    if (child is ProjectDynamicFolderNode)
                    {
                        folders.Add((ProjectDynamicFolderNode)child);
                    }
                }
            }
            else if (selectedNode is ProjectDynamicFolderNode)
            {
                folders.Add((ProjectDynamicFolderNode)selectedNode);
            }

            // A project with no dynamic folders ends here without changes.
            if (folders.Count == 0)
            {
                return;
            }

            foreach (ProjectDynamicFolderNode folder in folders)
            {
                RegenerateFolder(folder);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="folder"></param>
        private void RegenerateFolder(ProjectDynamicFolderNode folder)
        {
            ProjectNode project = folder.ParentProject;
            // All descendants are copied to a list first because the folder's child collection is
            // changed during the loop.
            List<IHierarchyNode> children = folder.GetChildren(true).ToList();

            IProjectItemScope scope = folder.ProjectItem.Scope;
            foreach (IHierarchyNode child in children)
            {
                folder.RemoveChild(child);
                // Each removed child flags its ModifiedScopeNode as modified.
                child.ModifiedScopeNode.IsModified = true;
                if (folder.ProjectItem != null && scope != null)
                {
                    // The project item is also dropped from the folder's scope, when both the
                    // folder's item and the scope exist.
                    scope.RemoveProjectItem(child.ProjectItem);
                }
            }

            string filters = folder.Model.GetMetadata("Filters");
            string fullPath = folder.Model.GetMetadata("FullPath");
            // Blank Filters metadata falls back to "*.*", which matches every file in the
            // directory.
            if (String.IsNullOrWhiteSpace(filters))
            {
                filters = "*.*";
            }

            List<string> matchedFiles = new List<string>();
            char[] separators = new char[] { ';' };
            // Filters are separated by semicolons; one file that matches two filters is added
            // once.
            foreach (string filter in filters.Split(separators))
            {
                if (!String.IsNullOrWhiteSpace(filter))
                {
                    // Directory.GetFiles with a pattern searches only the top directory; deeper
                    // files come from the recursion below.
                    matchedFiles.AddRange(Directory.GetFiles(fullPath, filter));
                }
            }

            string root = scope.DirectoryPath;
            foreach (string file in matchedFiles.Distinct())
            {
                // Files are added by a path relative to the scope's directory, not by their
                // absolute path.
                string path = Shlwapi.MakeRelativeFromDirectoryToFile(root, file);
                    project.AddNewFile(folder, path);
            }

            // Missing Recursive metadata counts as false, so only the folder's own directory is
            // scanned.
            bool recursive = folder.Model.GetMetadataAsBool("Recursive", false);
            if (recursive)
            {
                string[] subDirectories = Directory.GetDirectories(fullPath);
                foreach (string directory in subDirectories)
                {
                    // Each subdirectory becomes a new dynamic folder with the same filters and
                    // recursion enabled, so the recursion goes as deep as the directory tree.
                    ProjectDynamicFolderNode subFolder = folder.AddNewDynamicFolder(directory, filters, true);
                    RegenerateFolder(subFolder);
                }
            }
        }
    } // LORVIVIO.Project.Commands.RegenerateAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
