// Stand-in for the general framework (LORVIVIO.Editor.Controls): row container of the virtualised trees.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Input;
using LORVIVIO.Editor.Controls.Helpers;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// The container of one row of a <see cref="RsVirtualisedTreeView"/>; raises <see cref="DragStartedEvent"/> on a drag.
    /// </summary>
    public class RsVirtualisedTreeViewItem : ListViewItem
    {
        #region Fields
        /// <summary>
        /// Identifies the routed event raised when a mouse drag starts on the row.
        /// </summary>
        public static readonly RoutedEvent DragStartedEvent =
            EventManager.RegisterRoutedEvent(
                "DragStarted",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(RsVirtualisedTreeViewItem));

        /// <summary>
        /// Where the left button went down on the row; null when no drag can start.
        /// </summary>
        private Point? _dragOrigin;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises static members of the <see cref="RsVirtualisedTreeViewItem"/> class.
        /// </summary>
        static RsVirtualisedTreeViewItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RsVirtualisedTreeViewItem),
                new FrameworkPropertyMetadata(typeof(RsVirtualisedTreeViewItem)));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Remembers where a possible drag starts.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            DependencyObject source = e.OriginalSource as DependencyObject;
            bool onControl = source is ButtonBase || source is TextBoxBase
                || (source != null && (source.GetVisualAncestor<ButtonBase>() != null || source.GetVisualAncestor<TextBoxBase>() != null));
            _dragOrigin = onControl ? (Point?)null : e.GetPosition(this);
        }

        /// <summary>
        /// Forgets the drag origin when the button is released.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            _dragOrigin = null;
        }

        /// <summary>
        /// Raises <see cref="DragStartedEvent"/> once the mouse has moved far enough with the left button down.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_dragOrigin == null || e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            Vector moved = e.GetPosition(this) - _dragOrigin.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            _dragOrigin = null;
            this.RaiseEvent(new RoutedEventArgs(DragStartedEvent, this));
        }

        /// <summary>
        /// Toggles the row's expanded state on a double click.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            VirtualisedTreeNode node = this.DataContext as VirtualisedTreeNode;
            DependencyObject source = e.OriginalSource as DependencyObject;
            if (node == null || e.Handled || source is ButtonBase || (source != null && source.GetVisualAncestor<ButtonBase>() != null))
            {
                return;
            }

            node.IsExpanded = !node.IsExpanded;
            e.Handled = true;
        }
        #endregion
    } // RsVirtualisedTreeViewItem
} // LORVIVIO.Editor.Controls
