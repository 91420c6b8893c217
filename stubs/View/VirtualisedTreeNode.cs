// Stand-in for the general framework (LORVIVIO.Editor.Controls.Helpers): row wrapper of the virtualised trees.
using System;

namespace LORVIVIO.Editor.Controls.Helpers
{
    /// <summary>
    /// One row of a virtualised tree: the displayed item with its place in the hierarchy and its
    /// expanded and selected state.
    /// </summary>
    public class VirtualisedTreeNode : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="IsExpanded"/> property.
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// The private field for the <see cref="IsSelected"/> property.
        /// </summary>
        private bool _isSelected;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="VirtualisedTreeNode"/> class.
        /// </summary>
        /// <param name="item">The displayed item.</param>
        /// <param name="parent">The node of the parent item, or null at the top level.</param>
        public VirtualisedTreeNode(Object item, VirtualisedTreeNode parent)
        {
            Item = item;
            Parent = parent;
            Depth = parent == null ? 0 : parent.Depth + 1;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the displayed item.
        /// </summary>
        public Object Item { get; private set; }

        /// <summary>
        /// Gets the node of the parent item, or null at the top level.
        /// </summary>
        public VirtualisedTreeNode Parent { get; private set; }

        /// <summary>
        /// Gets the nesting depth (0 at the top level).
        /// </summary>
        public int Depth { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the node's children are shown.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { SetProperty(ref _isExpanded, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
        #endregion // Properties
    } // VirtualisedTreeNode
} // LORVIVIO.Editor.Controls.Helpers
