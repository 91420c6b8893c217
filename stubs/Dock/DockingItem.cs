// Stand-in for the general framework (LORVIVIO.Editor.Controls.Dock.ViewModel): the items shown in docking panes.
using System;
using System.IO;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Editor.Controls.Dock.ViewModel
{
    /// <summary>
    /// An item shown in a docking pane: a document or a tool window.
    /// </summary>
    public abstract class DockingItem : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="ParentPane"/> property.
        /// </summary>
        private DockingPane _parentPane;

        /// <summary>
        /// The private field used for the <see cref="Content"/> property.
        /// </summary>
        private Object _content;

        /// <summary>
        /// The private field used for the <see cref="IsSelected"/> property.
        /// </summary>
        private Boolean _isSelected;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DockingItem"/> class.
        /// </summary>
        protected DockingItem(DockingPane parentPane)
        {
            _parentPane = parentPane;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the pane this item is placed into; null once it has been removed.
        /// </summary>
        public DockingPane ParentPane
        {
            get { return _parentPane; }
            internal set { this.SetProperty(ref _parentPane, value); }
        }

        /// <summary>
        /// Gets or sets the content shown for this item.
        /// </summary>
        public Object Content
        {
            get { return _content; }
            set { this.SetProperty(ref _content, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this item is the selected item of its pane; selecting it activates it.
        /// </summary>
        public Boolean IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (this.SetProperty(ref _isSelected, value) && value && _parentPane != null)
                {
                    _parentPane.OnItemSelected(this);
                }
            }
        }
        #endregion
    } // DockingItem

    /// <summary>
    /// A tool window shown in a <see cref="ToolWindowPane"/>.
    /// </summary>
    public class ToolWindowItem : DockingItem
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Title"/> property.
        /// </summary>
        private readonly String _title;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ToolWindowItem"/> class.
        /// </summary>
        public ToolWindowItem(DockingPane parentPane, String title)
            : base(parentPane)
        {
            _title = title;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the title of the tool window.
        /// </summary>
        public String Title
        {
            get { return _title; }
        }
        #endregion
    } // ToolWindowItem

    /// <summary>
    /// A document shown in a <see cref="DocumentPane"/>, with its own undo engine; it is modified while the engine is dirty.
    /// </summary>
    public class DocumentItem : DockingItem, ISaveableDocument
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="FullPath"/> property.
        /// </summary>
        private String _fullPath;

        /// <summary>
        /// The private field used for the <see cref="Filename"/> property.
        /// </summary>
        private String _filename;

        /// <summary>
        /// The private field used for the <see cref="IsReadOnly"/> property.
        /// </summary>
        private Boolean _isReadOnly;

        /// <summary>
        /// The private field used for the <see cref="UndoEngine"/> property.
        /// </summary>
        private readonly UndoEngine _undoEngine = new UndoEngine();
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentItem"/> class.
        /// </summary>
        public DocumentItem(DockingPane parentPane, String fullPath)
            : base(parentPane)
        {
            _fullPath = fullPath;
            _filename = Path.GetFileName(fullPath);
            _undoEngine.StateChanged += (s, e) => this.NotifyPropertyChanged("IsModified");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the path of the document's file.
        /// </summary>
        public virtual String FullPath
        {
            get { return _fullPath; }
            set { this.SetProperty(ref _fullPath, value); }
        }

        /// <summary>
        /// Gets or sets the file name shown for the document.
        /// </summary>
        public String Filename
        {
            get { return _filename; }
            protected set { this.SetProperty(ref _filename, value); }
        }

        /// <summary>
        /// Gets the path shown to the user when the document is saved.
        /// </summary>
        public virtual String FriendlySavePath
        {
            get { return this.Filename; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the document's file is read-only.
        /// </summary>
        public Boolean IsReadOnly
        {
            get { return _isReadOnly; }
            set { this.SetProperty(ref _isReadOnly, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the document has no permanent file yet (never: it opens from one).
        /// </summary>
        public Boolean IsTemporaryFile
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the undo engine of the document.
        /// </summary>
        public UndoEngine UndoEngine
        {
            get { return _undoEngine; }
        }

        /// <summary>
        /// Gets a value indicating whether the document has changes since it was last saved.
        /// </summary>
        public Boolean IsModified
        {
            get { return _undoEngine.IsDirty; }
        }

        /// <summary>
        /// Gets a value indicating whether the document has content to save.
        /// </summary>
        public Boolean CanSave
        {
            get { return this.Content != null; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Saves the document to the specified stream.
        /// </summary>
        public Boolean Save(Stream stream)
        {
            return this.SaveCore(stream);
        }

        /// <summary>
        /// Reports the document saved; nothing listens to a plain document.
        /// </summary>
        public void RaiseSavedEvent()
        {
        }

        /// <summary>
        /// When overridden, writes the document to the specified stream; by default there is nothing to write.
        /// </summary>
        protected virtual Boolean SaveCore(Stream stream)
        {
            return false;
        }
        #endregion
    } // DocumentItem
} // LORVIVIO.Editor.Controls.Dock.ViewModel
