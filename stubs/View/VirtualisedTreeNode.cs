// Stand-in for the general framework (LORVIVIO.Editor.Controls.Helpers): row wrapper of the virtualised trees.
using System;

namespace LORVIVIO.Editor.Controls.Helpers
{
    /// <summary>
    /// One row of a virtualised tree: the displayed item with its depth and expanded state.
    /// </summary>
    public class VirtualisedTreeNode : NotifyPropertyChangedBase
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="IsExpanded"/> property.
        /// </summary>
        private bool _isExpanded;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="VirtualisedTreeNode"/> class.
        /// </summary>
        public VirtualisedTreeNode(Object item, VirtualisedTreeNode parent)
        {
            Item = item;
            Depth = parent == null ? 0 : parent.Depth + 1;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the displayed item.
        /// </summary>
        public Object Item { get; private set; }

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
        #endregion // Properties
    } // VirtualisedTreeNode
} // LORVIVIO.Editor.Controls.Helpers
