using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Imaging;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Base of the explorer tree nodes below the collection; wraps the project item the node shows.
    /// </summary>
    public abstract class HierarchyNode :
        ViewModelBase<ProjectItem>,
        IHierarchyNode,
        ITreeDisplayItem,
        IExpandingItem,
        IDisplayItemWithState
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Parent"/> property.
        /// </summary>
        private IHierarchyNode _parent;

        /// <summary>
        /// The private field for the <see cref="Items"/> property.
        /// </summary>
        private readonly ObservableCollection<IHierarchyNode> _items = new ObservableCollection<IHierarchyNode>();

        /// <summary>
        /// The private field for the <see cref="IsExpandable"/> property.
        /// </summary>
        private bool _isExpandable;

        /// <summary>
        /// The private field for the <see cref="IsModified"/> property.
        /// </summary>
        private bool _isModified;

        /// <summary>
        /// The private field for the <see cref="OverlayIcon"/> property.
        /// </summary>
        private BitmapSource _overlayIcon;

        /// <summary>
        /// The private field for the <see cref="StateIcon"/> property.
        /// </summary>
        private BitmapSource _stateIcon;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="HierarchyNode"/> class.
        /// </summary>
        protected HierarchyNode(IHierarchyNode parent, ProjectItem model)
            : base(model)
        {
            _parent = parent;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the child nodes.
        /// </summary>
        public ObservableCollection<IHierarchyNode> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets the parent node.
        /// </summary>
        public IHierarchyNode Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets the collection this node is in.
        /// </summary>
        public ProjectCollectionNode ParentCollection
        {
            get { return Ancestors().OfType<ProjectCollectionNode>().FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the project this node is in; a project is its own.
        /// </summary>
        public ProjectNode ParentProject
        {
            get { return this as ProjectNode ?? Ancestors().OfType<ProjectNode>().FirstOrDefault(); }
        }

        /// <summary>
        /// Gets the project item this node shows.
        /// </summary>
        public ProjectItem ProjectItem
        {
            get { return Model; }
        }

        /// <summary>
        /// Gets the scope that holds this node's item.
        /// </summary>
        public IProjectItemScope ProjectItemScope
        {
            get { return Model == null ? null : Model.Scope; }
        }

        /// <summary>
        /// Gets the node whose model is the scope holding this node's item (its project or the collection).
        /// </summary>
        public IHierarchyNode ProjectItemScopeNode
        {
            get
            {
                IProjectItemScope scope = ProjectItemScope;
                return Ancestors().FirstOrDefault(node => scope != null && object.ReferenceEquals(node.Model, scope));
            }
        }

        /// <summary>
        /// Gets the node to mark modified when this node's item changes: the scope node.
        /// </summary>
        public IHierarchyNode ModifiedScopeNode
        {
            get { return ProjectItemScopeNode; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this node has unsaved changes.
        /// </summary>
        public bool IsModified
        {
            get { return _isModified; }
            set { SetProperty(ref _isModified, value, "IsModified"); }
        }

        /// <summary>
        /// Gets the include of this node's item.
        /// </summary>
        public string Include
        {
            get { return Model == null ? null : Model.Include; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this node can be expanded.
        /// </summary>
        public bool IsExpandable
        {
            get { return _isExpandable; }
            set { SetProperty(ref _isExpandable, value, "IsExpandable"); }
        }

        /// <summary>
        /// Gets the icon shown while the node is expanded; null uses <see cref="ViewModelBase{T}.Icon"/>.
        /// </summary>
        public virtual BitmapSource ExpandedIcon
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the source control overlay icon.
        /// </summary>
        public BitmapSource OverlayIcon
        {
            get { return _overlayIcon; }
            protected set { SetProperty(ref _overlayIcon, value, "OverlayIcon"); }
        }

        /// <summary>
        /// Gets the source control state icon.
        /// </summary>
        public BitmapSource StateIcon
        {
            get { return _stateIcon; }
            protected set { SetProperty(ref _stateIcon, value, "StateIcon"); }
        }

        /// <summary>
        /// Gets the tool tip of the state icon.
        /// </summary>
        public virtual string StateToolTipText
        {
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be saved.
        /// </summary>
        public virtual bool CanBeSaved
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be removed.
        /// </summary>
        public virtual bool CanBeRemoved
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be renamed.
        /// </summary>
        public virtual bool CanBeRenamed
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether project items can be added to this node.
        /// </summary>
        public virtual bool CanHaveItemsAdded
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether project folders can be added to this node.
        /// </summary>
        public virtual bool CanHaveProjectFoldersAdded
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether collection folders can be added to this node.
        /// </summary>
        public virtual bool CanHaveCollectionFoldersAdded
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether projects can be added to this node.
        /// </summary>
        public virtual bool CanHaveProjectsAdded
        {
            get { return false; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds the child node; its item is put under this node's item, which records the folder it sits in.
        /// </summary>
        public bool AddChild(IHierarchyNode child)
        {
            if (child.ProjectItem != null && Model != null)
            {
                child.ProjectItem.ChangeParent(Model);
            }

            _items.Add(child);
            IsExpandable = true;
            return true;
        }

        /// <summary>
        /// Removes the child node; false when it is not a child.
        /// </summary>
        public bool RemoveChild(IHierarchyNode child)
        {
            return _items.Remove(child);
        }

        /// <summary>
        /// Adds a new folder under this node; nodes that hold no folders return null.
        /// </summary>
        public virtual IHierarchyNode AddNewFolder()
        {
            return null;
        }

        /// <summary>
        /// Returns the child nodes, and all their descendants when recursive.
        /// </summary>
        public IEnumerable<IHierarchyNode> GetChildren(bool recursive)
        {
            return recursive ? _items.SelectMany(child => new[] { child }.Concat(child.GetChildren(true))).ToList() : _items.ToList();
        }

        /// <summary>
        /// Returns the child nodes whose items are in the same scope as this node's item.
        /// </summary>
        public IEnumerable<IHierarchyNode> GetChildrenInSameScope(bool recursive)
        {
            IProjectItemScope scope = ProjectItemScope;
            IEnumerable<IHierarchyNode> children = _items.Where(
                child => child.ProjectItem != null && object.ReferenceEquals(child.ProjectItem.Scope, scope));
            return recursive ? children.SelectMany(child => new[] { child }.Concat(child.GetChildrenInSameScope(true))).ToList() : children.ToList();
        }

        /// <summary>
        /// Returns the node under this one with the specified full path, or null.
        /// </summary>
        public virtual IHierarchyNode FindNodeWithFullPath(string fullPath)
        {
            return _items.Select(child => child.FindNodeWithFullPath(fullPath)).FirstOrDefault(node => node != null);
        }

        /// <summary>
        /// Moves this node under another parent node (the caller moves it between the child lists).
        /// </summary>
        public void ChangeParent(IHierarchyNode newParent)
        {
            _parent = newParent;
        }

        /// <summary>
        /// Called just before the node is expanded.
        /// </summary>
        public virtual void BeforeExpand()
        {
        }

        /// <summary>
        /// Returns the parent, its parent and so on up to the top.
        /// </summary>
        private IEnumerable<IHierarchyNode> Ancestors()
        {
            for (IHierarchyNode node = _parent; node != null; node = node.Parent)
            {
                yield return node;
            }
        }
        #endregion // Methods
    } // HierarchyNode
} // LORVIVIO.Project.ViewModel
