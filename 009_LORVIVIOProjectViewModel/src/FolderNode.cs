using System;
using System.Windows.Media.Imaging;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Base of the folder nodes: a "Folder" item with a virtual path include; shows its last part, renameable.
    /// </summary>
    public abstract class FolderNode : HierarchyNode, IRenameable
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="FolderNode"/> class.
        /// </summary>
        protected FolderNode(IHierarchyNode parent, ProjectItem model)
            : base(parent, model)
        {
            Text = model.Include.Substring(model.Include.LastIndexOf('\\') + 1);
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

        /// <summary>
        /// Gets a value indicating whether this folder can be renamed.
        /// </summary>
        public override bool CanBeRenamed
        {
            get { return true; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Starts renaming this folder; null when it cannot be renamed.
        /// </summary>
        public IRenameController BeginRename(object treeNode)
        {
            return CanBeRenamed ? new RenameController(this) : null;
        }

        /// <summary>
        /// Renames the folder: its include, the folders under it and the filters of the items in them follow.
        /// </summary>
        private bool Rename(string newText)
        {
            string include = Model.Include;
            string newInclude = include.Substring(0, include.LastIndexOf('\\') + 1) + newText;
            if (string.IsNullOrWhiteSpace(newText) || newText.IndexOf('\\') >= 0 || Model.Scope.Find(newInclude) != null)
            {
                return string.Equals(newText, Text);
            }

            ((LORVIVIO.Project.Model.Project)Model.Scope).RenameFolder(include, newInclude);
            Text = newText;
            ModifiedScopeNode.IsModified = true;
            return true;
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// The rename controller of a folder node.
        /// </summary>
        private sealed class RenameController : IRenameController
        {
            /// <summary>
            /// The folder being renamed.
            /// </summary>
            private readonly FolderNode _folder;

            /// <summary>
            /// Initialises a new instance of the <see cref="RenameController"/> class.
            /// </summary>
            public RenameController(FolderNode folder)
            {
                _folder = folder;
            }

            /// <summary>
            /// Gets the text to edit.
            /// </summary>
            public string Text
            {
                get { return _folder.Text; }
            }

            /// <summary>
            /// Renames the folder to the new text.
            /// </summary>
            public bool Commit(string newText)
            {
                return _folder.Rename(newText);
            }

            /// <summary>
            /// Leaves the folder as it is.
            /// </summary>
            public void Cancel()
            {
            }
        } // RenameController
        #endregion // Classes
    } // FolderNode
} // LORVIVIO.Project.ViewModel
