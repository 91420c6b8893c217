using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using LORVIVIO.Editor;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenContainingFolderAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceProvider"></param>
        public OpenContainingFolderAction(LORVIVIO.Editor.ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenContainingFolderAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }

        /// <summary>
        /// Opens the file explorer at the folder of the selected item.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            string folder = GetSelectedFolder(args);
            if (folder != null)
            {
                Process.Start("explorer.exe", "\"" + folder + "\"");
            }
        }

        /// <summary>
        /// Gets the existing folder of the first selected item: the folder holding a file or
        /// project, otherwise the folder of the project or collection the item belongs to.
        /// </summary>
        /// <param name="args">
        /// The parameter that holds the selection.
        /// </param>
        /// <returns>
        /// The folder path; or null if there is no selection or the folder does not exist.
        /// </returns>
        internal static string GetSelectedFolder(ProjectCommandArgs args)
        {
            IHierarchyNode node = args == null ? null : args.SelectedNodes.FirstOrDefault();
            if (node == null)
            {
                return null;
            }

            FileNode fileNode = node as FileNode;
            string folder = null;
            if (fileNode != null && !string.IsNullOrEmpty(fileNode.FullPath))
            {
                folder = Path.GetDirectoryName(fileNode.FullPath);
            }
            else if (node.ProjectItemScope != null)
            {
                folder = node.ProjectItemScope.DirectoryPath;
            }

            return Directory.Exists(folder) ? folder : null;
        }
    } // LORVIVIO.Project.Commands.OpenContainingFolderAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
