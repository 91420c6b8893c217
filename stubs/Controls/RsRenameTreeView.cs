// Stand-in for the general framework (LORVIVIO.Editor.Controls): virtualised tree with in-place rename.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.View;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A <see cref="RsVirtualisedTreeView"/> whose rows can be renamed in place in their PART_RenameBox.
    /// </summary>
    public class RsRenameTreeView : RsVirtualisedTreeView
    {
        #region Fields
        /// <summary>
        /// The row that the next rename applies to, as returned by <see cref="GetFirstTreeNode"/>.
        /// </summary>
        private VirtualisedTreeNode _renameTarget;

        /// <summary>
        /// The controller of the rename in progress; null when there is none.
        /// </summary>
        private IRenameController _controller;

        /// <summary>
        /// The text box of the rename in progress.
        /// </summary>
        private TextBox _renameBox;

        /// <summary>
        /// The text block the rename box covers.
        /// </summary>
        private UIElement _label;
        #endregion

        #region Methods
        /// <summary>
        /// Gets the visible row showing the item; it becomes the row the next rename applies to.
        /// </summary>
        public Object GetFirstTreeNode(Object item)
        {
            _renameTarget = this.Rows.Find(item);
            return _renameTarget;
        }

        /// <summary>
        /// Starts renaming the row last returned by <see cref="GetFirstTreeNode"/> (or else the selected row).
        /// </summary>
        public void BeginRename(IRenameController controller)
        {
            if (controller == null)
            {
                return;
            }

            this.EndRename(false);
            VirtualisedTreeNode node = _renameTarget ?? this.SelectedItem as VirtualisedTreeNode;
            _renameTarget = null;
            FrameworkElement container = null;
            if (node != null)
            {
                this.ScrollIntoView(node);
                this.UpdateLayout();
                container = this.ItemContainerGenerator.ContainerFromItem(node) as FrameworkElement;
            }

            _renameBox = container == null ? null : FindNamed<TextBox>(container, "PART_RenameBox");
            _label = container == null ? null : FindNamed<UIElement>(container, "PART_Label");
            if (_renameBox == null)
            {
                controller.Cancel();
                return;
            }

            _controller = controller;
            _renameBox.Text = controller.Text;
            _renameBox.Visibility = Visibility.Visible;
            if (_label != null)
            {
                _label.Visibility = Visibility.Hidden;
            }

            _renameBox.PreviewKeyDown += this.OnRenameKeyDown;
            _renameBox.LostKeyboardFocus += this.OnRenameLostFocus;
            _renameBox.Focus();
            _renameBox.SelectAll();
        }

        /// <summary>
        /// Ends the rename; a rejected commit keeps it open unless forced, which cancels it.
        /// </summary>
        private void EndRename(Boolean commit, Boolean force = true)
        {
            if (_controller == null)
            {
                return;
            }

            if (commit && !_controller.Commit(_renameBox.Text))
            {
                if (!force)
                {
                    return;
                }

                _controller.Cancel();
            }
            else if (!commit)
            {
                _controller.Cancel();
            }

            TextBox box = _renameBox;
            _controller = null;
            _renameBox = null;
            box.PreviewKeyDown -= this.OnRenameKeyDown;
            box.LostKeyboardFocus -= this.OnRenameLostFocus;
            box.Visibility = Visibility.Collapsed;
            if (_label != null)
            {
                _label.Visibility = Visibility.Visible;
                _label = null;
            }

            ListBoxItem container = box.GetVisualAncestor<ListBoxItem>();
            if (container != null)
            {
                container.Focus();
            }
        }

        /// <summary>
        /// Commits on Enter and cancels on Escape.
        /// </summary>
        private void OnRenameKeyDown(Object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.EndRename(true, false);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.EndRename(false);
            }
        }

        /// <summary>
        /// Commits when focus leaves the rename box (cancelling a rejected name).
        /// </summary>
        private void OnRenameLostFocus(Object sender, KeyboardFocusChangedEventArgs e)
        {
            this.EndRename(true);
        }

        /// <summary>
        /// Finds the named element of type T in the visual tree below the element.
        /// </summary>
        private static T FindNamed<T>(DependencyObject element, String name) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                FrameworkElement named = child as FrameworkElement;
                if (named != null && named.Name == name && child is T)
                {
                    return child as T;
                }

                T found = FindNamed<T>(child, name);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
        #endregion
    } // RsRenameTreeView
} // LORVIVIO.Editor.Controls
