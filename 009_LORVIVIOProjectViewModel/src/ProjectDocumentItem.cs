using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Represents a single document item inside dock panels.
    /// </summary>
    public class ProjectDocumentItem : DocumentItem
    {
        #region Fields
        /// <summary>
        /// The proejct item node that defines the path the document maps on to in the disk as well as any
        /// additional attributes.
        /// </summary>
        private FileNode _fileNode;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectDocumentItem"/> class.
        /// </summary>
        /// <param name="parentPane">
        /// The dock panel this document will be placed into when opened.
        /// </param>
        /// <param name="path">
        /// The file system path to the document.
        /// </param>
        /// <param name="fileNode">
        /// The project item that defines the path in which the document exists at as well as any additional
        /// attributes.
        /// </param>
        public ProjectDocumentItem(LORVIVIO.Editor.Controls.Dock.ViewModel.DockingPane parentPane, string path, FileNode fileNode)
            : base(parentPane, path)
        {
            // A null file node is allowed and means the document was not opened from a project.
            _fileNode = fileNode;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the project item that defines the path this document maps onto as well as any additional
        /// attributes.
        /// </summary>
        public FileNode FileNode
        {
            get { return _fileNode; }
        }

        /// <summary>
        /// Gets a value indicating whether this document item has been opened from a project file.
        /// </summary>
        public bool OpenedFromProject
        {
            get { return _fileNode != null; }
        }

        /// <summary>
        /// Gets the path that is shown to the user when the document item is saved.
        /// </summary>
        public override string FriendlySavePath
        {
            get
            {
                if (_fileNode != null)
                {
                    // For project documents the project's include value is shown in place of the
                    // bare file name.
                    return _fileNode.Include;
                }
                return this.Filename;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the full forward slash separated path to the item.
        /// </summary>
        public override string FullPath
        {
            get { return base.FullPath; }
            set
            {
                // Setting the same path returns early so the project is not flagged as modified
                // needlessly.
                if (String.Equals(this.FullPath, value))
                {
                    return;
                }

                base.FullPath = value;
                // The displayed file name is kept in step with the new path.
                this.Filename = Path.GetFileName(value);

                FileNode fileNode = _fileNode;
                if (fileNode == null)
                {
                    return;
                }

                // The node takes the new include and name; only when the include value really
                // changed is the owning scope marked modified.
                fileNode.FullPath = value;
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// When overridden in a derived class, actually save the document to the specified stream.
        /// </summary>
        /// <param name="stream">
        /// The stream that the file will be saved to.
        /// </param>
        /// <returns>
        /// True if the save completed successfully; otherwise, false.
        /// </returns>
        protected override bool SaveCore(Stream stream)
        {
            // The content may be saveable itself; failing that, its view's data context is tried.
            ISaveable saveable = this.Content as ISaveable;
            if (saveable == null)
            {
                UserControl control = this.Content as UserControl;
                // The data context is read on the UI thread at send priority, since this save may
                // run off the dispatcher thread.
                if (control != null)
                {
                    DispatcherHelper.InvokeOnUI(() => { saveable = control.DataContext as ISaveable; }, DispatcherPriority.Send);
                }

                if (saveable == null)
                {
                    // A document with no saveable content or data context reports failure instead
                    // of writing anything.
                    return false;
                }
            }
            return saveable.Save(stream);
        }
        #endregion Methods
    } // LORVIVIO.Project.ViewModel.ProjectDocumentItem {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
