using System;
using System.IO;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Perforce;
using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A file of a project; its path is its item's derived "FullPath".
    /// </summary>
    public class FileNode : DocumentNode
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="FileNode"/> class.
        /// </summary>
        public FileNode(IHierarchyNode parent, ProjectItem item)
            : base(parent, item)
        {
            Icon = ProjectIcons.File;
            if (item != null)
            {
                Text = Path.GetFileName(item.Include);
            }
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the full path; a changed include marks the scope modified.
        /// </summary>
        public virtual string FullPath
        {
            get { return Model == null ? null : Model.GetMetadata("FullPath"); }
            set
            {
                if (Model.UpdateIncludeValueFromPathChange(value))
                {
                    Text = Path.GetFileName(value);
                    ModifiedScopeNode.IsModified = true;
                }
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Shows the source control state of the file; null clears it.
        /// </summary>
        public void UpdatePerforceState(IPerforceFileMetaData metadata)
        {
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                bool mapped = metadata != null && metadata.IsMapped;
                OverlayIcon = !mapped || metadata.HeadRevision == -1 ? null :
                    metadata.HeadRevision == metadata.HaveRevision ? PerforceIcons.GotLatestOverlay : PerforceIcons.NotLatestOverlay;
                StateIcon = !mapped ? null : metadata.Action == PerforceFileAction.Edit ? PerforceIcons.CheckedOutState :
                    metadata.Action == PerforceFileAction.Add ? PerforceIcons.AddState : null;
            });
        }

        /// <summary>
        /// Returns this node when the path is its own (case-insensitive), else searches below.
        /// </summary>
        public override IHierarchyNode FindNodeWithFullPath(string fullPath)
        {
            return string.Equals(FullPath, fullPath, StringComparison.OrdinalIgnoreCase) ? this : base.FindNodeWithFullPath(fullPath);
        }
        #endregion // Methods
    } // FileNode
} // LORVIVIO.Project.ViewModel
