using System.Windows.Media.Imaging;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Base of the folders a project type always shows; no item, and they cannot be moved, removed or renamed.
    /// </summary>
    public abstract class CoreFolderNode : HierarchyNode
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CoreFolderNode"/> class.
        /// </summary>
        protected CoreFolderNode(ProjectNode project)
            : base(project, null)
        {
            Icon = ProjectIcons.Folder;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the icon shown while the folder is expanded.
        /// </summary>
        public override BitmapSource ExpandedIcon
        {
            get { return ProjectIcons.OpenedFolder; }
        }
        #endregion // Properties
    } // CoreFolderNode
} // LORVIVIO.Project.ViewModel
