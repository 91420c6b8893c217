// Stand-in for the general framework (LORVIVIO.Editor.Controls.Helpers): the flat row list behind the virtualised trees.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using LORVIVIO.Editor.View;

namespace LORVIVIO.Editor.Controls.Helpers
{
    /// <summary>
    /// Flattens a tree of items into the visible rows, following expanded flags and child collection changes.
    /// </summary>
    internal sealed class VirtualisedTreeRows
    {
        #region Private Fields
        /// <summary>
        /// Gets the child items of an item; null when it has none.
        /// </summary>
        private readonly Func<Object, IEnumerable> _childrenSelector;

        /// <summary>
        /// The child state of every node in the rows.
        /// </summary>
        private readonly Dictionary<VirtualisedTreeNode, ChildState> _states = new Dictionary<VirtualisedTreeNode, ChildState>();

        /// <summary>
        /// The child state of the hidden root whose children are the root items.
        /// </summary>
        private ChildState _root;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="VirtualisedTreeRows"/> class.
        /// </summary>
        public VirtualisedTreeRows(Func<Object, IEnumerable> childrenSelector)
        {
            _childrenSelector = childrenSelector;
            this.Rows = new ObservableCollection<VirtualisedTreeNode>();
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the visible rows, top to bottom.
        /// </summary>
        public ObservableCollection<VirtualisedTreeNode> Rows { get; private set; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Shows the specified root items, collapsed.
        /// </summary>
        public void SetRoots(IEnumerable roots)
        {
            if (_root != null)
            {
                this.Detach(_root);
            }

            this.Rows.Clear();
            _root = new ChildState(null);
            this.Watch(_root, roots);
            this.Show(_root);
        }

        /// <summary>
        /// Gets the visible row showing the specified item, or null.
        /// </summary>
        public VirtualisedTreeNode Find(Object item)
        {
            return this.Rows.FirstOrDefault(n => Object.Equals(n.Item, item));
        }

        /// <summary>
        /// Gets the nodes of the children shown below the node.
        /// </summary>
        public IEnumerable<VirtualisedTreeNode> GetChildren(VirtualisedTreeNode node)
        {
            ChildState state;
            return _states.TryGetValue(node, out state) ? state.Children.ToList() : new List<VirtualisedTreeNode>();
        }

        /// <summary>
        /// Creates the node of an item and starts watching it and its children.
        /// </summary>
        private VirtualisedTreeNode CreateNode(Object item, ChildState parent)
        {
            VirtualisedTreeNode node = new VirtualisedTreeNode(item, parent.Node);
            ChildState state = new ChildState(node);
            _states.Add(node, state);
            node.PropertyChanged += this.OnNodePropertyChanged;
            this.Watch(state, _childrenSelector(item));
            return node;
        }

        /// <summary>
        /// Starts watching the child collection of a node.
        /// </summary>
        private void Watch(ChildState state, IEnumerable source)
        {
            state.Source = source;
            INotifyCollectionChanged notifier = source as INotifyCollectionChanged;
            if (notifier != null)
            {
                state.Handler = (s, e) => this.OnSourceChanged(state, e);
                notifier.CollectionChanged += state.Handler;
            }
        }

        /// <summary>
        /// Stops watching a node, its children and their descendants.
        /// </summary>
        private void Detach(ChildState state)
        {
            INotifyCollectionChanged notifier = state.Source as INotifyCollectionChanged;
            if (notifier != null && state.Handler != null)
            {
                notifier.CollectionChanged -= state.Handler;
            }

            if (state.Node != null)
            {
                state.Node.PropertyChanged -= this.OnNodePropertyChanged;
                _states.Remove(state.Node);
            }

            foreach (VirtualisedTreeNode child in state.Children)
            {
                this.Detach(_states[child]);
            }

            state.Children.Clear();
            state.IsShown = false;
        }

        /// <summary>
        /// Shows or hides the children of a node whose expanded flag changed.
        /// </summary>
        private void OnNodePropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            VirtualisedTreeNode node = (VirtualisedTreeNode)sender;
            ChildState state;
            if (e.PropertyName != "IsExpanded" || !_states.TryGetValue(node, out state))
            {
                return;
            }

            if (node.IsExpanded && !state.IsShown)
            {
                this.Show(state);
            }
            else if (!node.IsExpanded && state.IsShown)
            {
                this.RemoveDescendantRows(state);
                foreach (VirtualisedTreeNode child in state.Children)
                {
                    this.Detach(_states[child]);
                }

                state.Children.Clear();
                state.IsShown = false;
            }
        }

        /// <summary>
        /// Inserts the rows of the children of a node below it.
        /// </summary>
        private void Show(ChildState state)
        {
            state.IsShown = true;
            IExpandingItem expanding = state.Node == null ? null : state.Node.Item as IExpandingItem;
            if (expanding != null)
            {
                expanding.BeforeExpand();
            }

            if (state.Source == null)
            {
                return;
            }

            int row = this.RowIndex(state) + 1;
            foreach (Object item in state.Source.Cast<Object>().ToList())
            {
                VirtualisedTreeNode child = this.CreateNode(item, state);
                state.Children.Add(child);
                this.Rows.Insert(row++, child);
            }
        }

        /// <summary>
        /// Follows a change of the child collection of a node whose children are shown.
        /// </summary>
        private void OnSourceChanged(ChildState state, NotifyCollectionChangedEventArgs e)
        {
            if (!state.IsShown)
            {
                return;
            }

            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= state.Children.Count)
            {
                int index = e.NewStartingIndex;
                int row = this.FirstRowOfChild(state, index);
                foreach (Object item in e.NewItems)
                {
                    VirtualisedTreeNode child = this.CreateNode(item, state);
                    state.Children.Insert(index++, child);
                    this.Rows.Insert(row++, child);
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= state.Children.Count)
            {
                for (int i = 0; i < e.OldItems.Count; i++)
                {
                    ChildState child = _states[state.Children[e.OldStartingIndex]];
                    int row = this.RowIndex(child);
                    for (int count = this.VisibleCount(child); count > 0; count--)
                    {
                        this.Rows.RemoveAt(row);
                    }

                    this.Detach(child);
                    state.Children.RemoveAt(e.OldStartingIndex);
                }
            }
            else
            {
                this.RefreshChildren(state);
            }
        }

        /// <summary>
        /// Rebuilds the child rows of a node, reusing the nodes of items still present (keeping their state).
        /// </summary>
        private void RefreshChildren(ChildState state)
        {
            this.RemoveDescendantRows(state);
            List<VirtualisedTreeNode> oldChildren = new List<VirtualisedTreeNode>(state.Children);
            state.Children.Clear();
            foreach (Object item in state.Source.Cast<Object>().ToList())
            {
                VirtualisedTreeNode child = oldChildren.FirstOrDefault(c => Object.Equals(c.Item, item));
                if (child == null)
                {
                    child = this.CreateNode(item, state);
                }
                else
                {
                    oldChildren.Remove(child);
                }

                state.Children.Add(child);
            }

            foreach (VirtualisedTreeNode removed in oldChildren)
            {
                this.Detach(_states[removed]);
            }

            int row = this.RowIndex(state) + 1;
            foreach (VirtualisedTreeNode child in state.Children)
            {
                this.InsertRows(child, ref row);
            }
        }

        /// <summary>
        /// Inserts the rows of the node and its visible descendants.
        /// </summary>
        private void InsertRows(VirtualisedTreeNode node, ref int row)
        {
            this.Rows.Insert(row++, node);
            foreach (VirtualisedTreeNode child in _states[node].Children)
            {
                this.InsertRows(child, ref row);
            }
        }

        /// <summary>
        /// Removes the rows of the visible descendants of a node.
        /// </summary>
        private void RemoveDescendantRows(ChildState state)
        {
            int row = this.RowIndex(state) + 1;
            for (int count = this.VisibleCount(state) - 1; count > 0; count--)
            {
                this.Rows.RemoveAt(row);
            }
        }

        /// <summary>
        /// Gets the number of rows a node shows: itself plus its visible descendants.
        /// </summary>
        private int VisibleCount(ChildState state)
        {
            int count = 1;
            foreach (VirtualisedTreeNode child in state.Children)
            {
                count += this.VisibleCount(_states[child]);
            }

            return count;
        }

        /// <summary>
        /// Gets the row at which the child with the specified index of a node starts.
        /// </summary>
        private int FirstRowOfChild(ChildState state, int index)
        {
            int row = this.RowIndex(state) + 1;
            for (int i = 0; i < index; i++)
            {
                row += this.VisibleCount(_states[state.Children[i]]);
            }

            return row;
        }

        /// <summary>
        /// Gets the row of a node; -1 for the hidden root.
        /// </summary>
        private int RowIndex(ChildState state)
        {
            return state.Node == null ? -1 : this.Rows.IndexOf(state.Node);
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// The children of one node: the watched source and the nodes shown for it.
        /// </summary>
        private sealed class ChildState
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="ChildState"/> class.
            /// </summary>
            public ChildState(VirtualisedTreeNode node)
            {
                this.Node = node;
                this.Children = new List<VirtualisedTreeNode>();
            }

            /// <summary>
            /// Gets the node; null for the hidden root.
            /// </summary>
            public VirtualisedTreeNode Node { get; private set; }

            /// <summary>
            /// Gets the nodes of the children while they are shown.
            /// </summary>
            public List<VirtualisedTreeNode> Children { get; private set; }

            /// <summary>
            /// Gets or sets a value indicating whether the children are shown.
            /// </summary>
            public Boolean IsShown { get; set; }

            /// <summary>
            /// Gets or sets the collection of child items being watched.
            /// </summary>
            public IEnumerable Source { get; set; }

            /// <summary>
            /// Gets or sets the handler watching <see cref="Source"/>.
            /// </summary>
            public NotifyCollectionChangedEventHandler Handler { get; set; }
        } // ChildState
        #endregion // Classes
    } // VirtualisedTreeRows
} // LORVIVIO.Editor.Controls.Helpers
