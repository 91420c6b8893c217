// Stand-in for the general framework (LORVIVIO.Editor.Controls.Dock.ViewModel): the panes and the split group of the docking layout.
using System;
using System.Collections.ObjectModel;

namespace LORVIVIO.Editor.Controls.Dock.ViewModel
{
    /// <summary>
    /// A pane of the docking layout holding items, one of them selected.
    /// </summary>
    public abstract class DockingPane : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="ViewSite"/> property.
        /// </summary>
        private readonly ViewSite _viewSite;

        /// <summary>
        /// The items of this pane.
        /// </summary>
        private readonly ObservableCollection<DockingItem> _children = new ObservableCollection<DockingItem>();

        /// <summary>
        /// The private field used for the <see cref="Children"/> property.
        /// </summary>
        private readonly ReadOnlyObservableCollection<DockingItem> _readOnlyChildren;

        /// <summary>
        /// The private field used for the <see cref="SplitterLength"/> property.
        /// </summary>
        private SplitterLength _splitterLength = new SplitterLength(1.0, SplitterUnitType.Star);
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DockingPane"/> class.
        /// </summary>
        protected DockingPane(ViewSite viewSite)
        {
            _viewSite = viewSite;
            _readOnlyChildren = new ReadOnlyObservableCollection<DockingItem>(_children);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the view site the pane belongs to.
        /// </summary>
        public ViewSite ViewSite
        {
            get { return _viewSite; }
        }

        /// <summary>
        /// Gets the items of this pane.
        /// </summary>
        public ReadOnlyObservableCollection<DockingItem> Children
        {
            get { return _readOnlyChildren; }
        }

        /// <summary>
        /// Gets or sets the size of this pane within its group.
        /// </summary>
        public SplitterLength SplitterLength
        {
            get { return _splitterLength; }
            set { this.SetProperty(ref _splitterLength, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Removes the specified item from this pane.
        /// </summary>
        public void RemoveItem(DockingItem item)
        {
            if (_children.Remove(item))
            {
                item.ParentPane = null;
            }
        }

        /// <summary>
        /// Inserts the specified item into this pane at the specified index.
        /// </summary>
        protected void InsertItem(Int32 index, DockingItem item)
        {
            item.ParentPane = this;
            _children.Insert(index, item);
            if (item.IsSelected)
            {
                this.OnItemSelected(item);
            }
        }

        /// <summary>
        /// Called when an item of this pane is selected: the other items are deselected.
        /// </summary>
        internal virtual void OnItemSelected(DockingItem item)
        {
            foreach (DockingItem child in _children)
            {
                if (child != item)
                {
                    child.IsSelected = false;
                }
            }
        }
        #endregion
    } // DockingPane

    /// <summary>
    /// A pane holding documents; selecting a document makes it the view site's active document.
    /// </summary>
    public class DocumentPane : DockingPane
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentPane"/> class.
        /// </summary>
        public DocumentPane(ViewSite viewSite)
            : base(viewSite)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inserts the specified document into this pane at the specified index.
        /// </summary>
        public void InsertChild(Int32 index, DocumentItem item)
        {
            this.InsertItem(index, item);
        }

        /// <summary>
        /// Called when an item of this pane is selected: it becomes the active document.
        /// </summary>
        internal override void OnItemSelected(DockingItem item)
        {
            base.OnItemSelected(item);
            this.ViewSite.OnDocumentActivated(this, (DocumentItem)item);
        }
        #endregion
    } // DocumentPane

    /// <summary>
    /// A pane holding tool windows.
    /// </summary>
    public class ToolWindowPane : DockingPane
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ToolWindowPane"/> class.
        /// </summary>
        public ToolWindowPane(ViewSite viewSite)
            : base(viewSite)
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inserts the specified tool window into this pane at the specified index.
        /// </summary>
        public void InsertChild(Int32 index, ToolWindowItem item)
        {
            this.InsertItem(index, item);
        }
        #endregion
    } // ToolWindowPane

    /// <summary>
    /// A group laying its panes side by side, each sized by its <see cref="DockingPane.SplitterLength"/>.
    /// </summary>
    public class SplitGroup
    {
        #region Private Fields
        /// <summary>
        /// The private field used for the <see cref="Children"/> property.
        /// </summary>
        private readonly ObservableCollection<DockingPane> _children = new ObservableCollection<DockingPane>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the panes of this group.
        /// </summary>
        public ObservableCollection<DockingPane> Children
        {
            get { return _children; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inserts the specified pane into this group at the specified index.
        /// </summary>
        public void InsertChild(Int32 index, DockingPane pane)
        {
            _children.Insert(index, pane);
        }
        #endregion
    } // SplitGroup
} // LORVIVIO.Editor.Controls.Dock.ViewModel
