// Stand-in for the general framework (LORVIVIO.Editor.View): contracts of view models and tree items.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Media.Imaging;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Editor.View
{
    /// <summary>
    /// A view model that wraps a model.
    /// </summary>
    public interface IViewModel
    {
        #region Properties
        /// <summary>
        /// Gets the wrapped model, or null when it is not an <see cref="IModel"/>.
        /// </summary>
        IModel Model { get; }
        #endregion // Properties
    } // IViewModel

    /// <summary>
    /// A read-only, change-notifying list of view models.
    /// </summary>
    public interface IReadOnlyViewModelCollection<T> : IReadOnlyList<T>, INotifyCollectionChanged
    {
    } // IReadOnlyViewModelCollection<T>

    /// <summary>
    /// An item shown in a tree: the contract the tree controls bind to.
    /// </summary>
    public interface ITreeDisplayItem
    {
        #region Properties
        /// <summary>
        /// Gets the text shown for the item.
        /// </summary>
        String Text { get; }

        /// <summary>
        /// Gets the icon shown for the item.
        /// </summary>
        BitmapSource Icon { get; }

        /// <summary>
        /// Gets the icon drawn over the main icon, or null.
        /// </summary>
        BitmapSource OverlayIcon { get; }

        /// <summary>
        /// Gets a value indicating whether the item can have children.
        /// </summary>
        bool IsExpandable { get; }
        #endregion // Properties
    } // ITreeDisplayItem

    /// <summary>
    /// A tree item that also shows a state icon (e.g. the source-control state).
    /// </summary>
    public interface IDisplayItemWithState
    {
        #region Properties
        /// <summary>
        /// Gets the state icon, or null.
        /// </summary>
        BitmapSource StateIcon { get; }

        /// <summary>
        /// Gets the tool tip of the state icon, or null.
        /// </summary>
        String StateToolTipText { get; }
        #endregion // Properties
    } // IDisplayItemWithState

    /// <summary>
    /// A tree item that prepares its children just before the tree shows them.
    /// </summary>
    public interface IExpandingItem
    {
        /// <summary>
        /// Called just before the item is expanded.
        /// </summary>
        void BeforeExpand();
    } // IExpandingItem

    /// <summary>
    /// An item that can be renamed in place in a tree.
    /// </summary>
    public interface IRenameable
    {
        #region Methods
        /// <summary>
        /// Starts renaming the item shown by the given tree node.
        /// </summary>
        IRenameController BeginRename(Object treeNode);
        #endregion // Methods
    } // IRenameable

    /// <summary>
    /// Controls one in-place rename: the tree edits <see cref="Text"/> and then commits or cancels.
    /// </summary>
    public interface IRenameController
    {
        #region Properties
        /// <summary>
        /// Gets the text the edit starts with.
        /// </summary>
        String Text { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Applies the new name; returns false when it is rejected (the edit then stays open).
        /// </summary>
        bool Commit(String newText);

        /// <summary>
        /// Abandons the rename.
        /// </summary>
        void Cancel();
        #endregion // Methods
    } // IRenameController
} // LORVIVIO.Editor.View
