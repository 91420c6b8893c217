// Stand-in for the general framework (LORVIVIO.Editor.Controls): virtualised multi-select tree.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor.Controls.Helpers;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A virtualised, multi-select tree shown as a flat list of <see cref="VirtualisedTreeNode"/> rows.
    /// </summary>
    public class RsVirtualisedTreeView : ListView
    {
        #region Fields
        /// <summary>
        /// The resource key of the default row template (also the tree column's cell template).
        /// </summary>
        public static readonly ComponentResourceKey TreeNodeTemplateKey =
            new ComponentResourceKey(typeof(RsVirtualisedTreeView), "TreeNodeTemplate");

        /// <summary>
        /// Identifies the <see cref="RootItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RootItemsSourceProperty =
            DependencyProperty.Register(
                "RootItemsSource",
                typeof(IEnumerable),
                typeof(RsVirtualisedTreeView),
                new FrameworkPropertyMetadata(null, OnTreeSourceChanged));

        /// <summary>
        /// Identifies the <see cref="ChildrenPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ChildrenPathProperty =
            DependencyProperty.Register(
                "ChildrenPath",
                typeof(String),
                typeof(RsVirtualisedTreeView),
                new FrameworkPropertyMetadata(null, OnTreeSourceChanged));

        /// <summary>
        /// The visible rows.
        /// </summary>
        private readonly VirtualisedTreeRows _rows;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="RsVirtualisedTreeView"/> class.
        /// </summary>
        public RsVirtualisedTreeView()
        {
            _rows = new VirtualisedTreeRows(this.GetChildItems);
            this.ItemsSource = _rows.Rows;
            this.SelectionMode = SelectionMode.Extended;
            this.SetResourceReference(ItemTemplateProperty, TreeNodeTemplateKey);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the items shown at the top level.
        /// </summary>
        public IEnumerable RootItemsSource
        {
            get { return (IEnumerable)GetValue(RootItemsSourceProperty); }
            set { SetValue(RootItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the item property that holds an item's children.
        /// </summary>
        public String ChildrenPath
        {
            get { return (String)GetValue(ChildrenPathProperty); }
            set { SetValue(ChildrenPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the method that returns the context menu id for an item (<see cref="Guid.Empty"/> for none).
        /// </summary>
        public Func<Object, Guid> GetContextMenuIdCallback { get; set; }

        /// <summary>
        /// Gets the data item of the selected row, or null.
        /// </summary>
        public Object RealSelectedItem
        {
            get
            {
                VirtualisedTreeNode node = this.SelectedItem as VirtualisedTreeNode;
                return node == null ? null : node.Item;
            }
        }

        /// <summary>
        /// Gets the data items of the selected rows.
        /// </summary>
        public Object[] RealSelectedItems
        {
            get { return this.SelectedItems.OfType<VirtualisedTreeNode>().Select(n => n.Item).ToArray(); }
        }

        /// <summary>
        /// Gets the visible rows.
        /// </summary>
        internal VirtualisedTreeRows Rows
        {
            get { return _rows; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Expands the visible row showing the item.
        /// </summary>
        public void ExpandItem(Object item)
        {
            VirtualisedTreeNode node = _rows.Find(item);
            if (node != null)
            {
                node.IsExpanded = true;
            }
        }

        /// <summary>
        /// Expands the visible row showing the item and all rows below it.
        /// </summary>
        public void ExpandItemRecursively(Object item)
        {
            VirtualisedTreeNode node = _rows.Find(item);
            if (node != null)
            {
                this.ExpandRecursively(node);
            }
        }

        /// <summary>
        /// Collapses the visible row showing the item.
        /// </summary>
        public void CollapseItem(Object item)
        {
            VirtualisedTreeNode node = _rows.Find(item);
            if (node != null)
            {
                node.IsExpanded = false;
            }
        }

        /// <summary>
        /// Collapses the row showing the item and all below it (collapsed rows forget their descendants).
        /// </summary>
        public void CollapseItemRecursively(Object item)
        {
            this.CollapseItem(item);
        }

        /// <summary>
        /// Selects the visible row showing the item, alone, and scrolls it into view.
        /// </summary>
        public bool SelectItem(Object item)
        {
            VirtualisedTreeNode node = _rows.Find(item);
            if (node == null)
            {
                return false;
            }

            this.SelectedItem = node;
            this.ScrollIntoView(node);
            return true;
        }

        /// <summary>
        /// Creates the container of a row.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RsVirtualisedTreeViewItem();
        }

        /// <summary>
        /// Determines whether the item is its own row container.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(Object item)
        {
            return item is RsVirtualisedTreeViewItem;
        }

        /// <summary>
        /// Shows the registered context menu of the row item under the mouse, if any.
        /// </summary>
        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            base.OnContextMenuOpening(e);
            if (e.Handled || this.ContextMenu != null)
            {
                return;
            }

            e.Handled = true;
            DependencyObject source = e.OriginalSource as DependencyObject;
            RsVirtualisedTreeViewItem container = source as RsVirtualisedTreeViewItem
                ?? (source == null ? null : source.GetVisualAncestor<RsVirtualisedTreeViewItem>());
            VirtualisedTreeNode node = container == null ? null : container.DataContext as VirtualisedTreeNode;
            if (node == null || this.GetContextMenuIdCallback == null)
            {
                return;
            }

            Guid id = this.GetContextMenuIdCallback(node.Item);
            if (id == Guid.Empty)
            {
                return;
            }

            ContextMenu menu = CommandMenuBuilder.CreateContextMenu(id, this);
            if (menu != null)
            {
                menu.PlacementTarget = container;
                menu.IsOpen = true;
            }
        }

        /// <summary>
        /// Rebuilds the rows when the root items or the children path change.
        /// </summary>
        private static void OnTreeSourceChanged(DependencyObject s, DependencyPropertyChangedEventArgs e)
        {
            RsVirtualisedTreeView tree = (RsVirtualisedTreeView)s;
            tree._rows.SetRoots(tree.RootItemsSource);
        }

        /// <summary>
        /// Gets the children of an item through the <see cref="ChildrenPath"/> property.
        /// </summary>
        private IEnumerable GetChildItems(Object item)
        {
            String path = this.ChildrenPath;
            if (item == null || String.IsNullOrEmpty(path))
            {
                return null;
            }

            PropertyInfo property = item.GetType().GetProperty(path, BindingFlags.Public | BindingFlags.Instance);
            return property == null ? null : property.GetValue(item) as IEnumerable;
        }

        /// <summary>
        /// Expands the node and, one level at a time, all its descendants.
        /// </summary>
        private void ExpandRecursively(VirtualisedTreeNode node)
        {
            node.IsExpanded = true;
            foreach (VirtualisedTreeNode child in _rows.GetChildren(node))
            {
                this.ExpandRecursively(child);
            }
        }
        #endregion
    } // RsVirtualisedTreeView
} // LORVIVIO.Editor.Controls
