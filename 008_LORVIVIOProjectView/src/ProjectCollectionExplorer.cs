using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.Controls.Perforce;
using LORVIVIO.Editor.Model;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.View
{
    /// <summary>
    /// Represents a <see cref="ProjectCollectionNode"/> explorer.
    /// </summary>
    public class ProjectCollectionExplorer : Control 
    {
        #region Fields
        /// <summary>
        /// The private key for the
        /// <see cref="CollectionLoadedProperty"/> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey _collectionLoadedPropertyKey;

        /// <summary>
        /// The private key for the <see cref="RootItemsSourceProperty"/> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey _rootItemsSourcePropertyKey;

        /// <summary>
        /// The private key for the <see cref="SelectedItemsProperty"/> dependency property.
        /// </summary>
        private static readonly DependencyPropertyKey _selectedItemsPropertyKey;

        /// <summary>
        /// The rename tree view control that is used in this explorer.
        /// </summary>
        private RsRenameTreeView _treeView;
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Identifies the
        /// <see cref="CollectionLoaded"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CollectionLoadedProperty;

        /// <summary>
        /// Identifies the <see cref="ProjectCollection"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ProjectCollectionProperty;

        /// <summary>
        /// Identifies the <see cref="RootItemsSource"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RootItemsSourceProperty;

        /// <summary>
        /// Identifies the <see cref="SelectedItems"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes static members of the <see cref="ProjectCollectionExplorer"/> class.
        /// </summary>
        static ProjectCollectionExplorer()
        {
            #region Dependency Properties
            // The read-only properties are registered with private keys, so only this class can
            // set RootItemsSource, SelectedItems and CollectionLoaded.
            _rootItemsSourcePropertyKey =
                DependencyProperty.RegisterReadOnly(
                    "RootItemsSource",
                    typeof(IEnumerable),
                    typeof(ProjectCollectionExplorer),
                    new FrameworkPropertyMetadata(null));
            RootItemsSourceProperty = _rootItemsSourcePropertyKey.DependencyProperty;

            _selectedItemsPropertyKey =
                DependencyProperty.RegisterReadOnly(
                    "SelectedItems",
                    typeof(IEnumerable<IHierarchyNode>),
                    typeof(ProjectCollectionExplorer),
                    new FrameworkPropertyMetadata(null));
            SelectedItemsProperty = _selectedItemsPropertyKey.DependencyProperty;

            _collectionLoadedPropertyKey =
                DependencyProperty.RegisterReadOnly(
                    "CollectionLoaded",
                    typeof(bool),
                    typeof(ProjectCollectionExplorer),
                    new FrameworkPropertyMetadata(false));
            CollectionLoadedProperty = _collectionLoadedPropertyKey.DependencyProperty;

            ProjectCollectionProperty =
                DependencyProperty.Register(
                    "ProjectCollection",
                    typeof(ProjectCollectionNode),
                    typeof(ProjectCollectionExplorer),
                    new PropertyMetadata(null, OnCollectionChanged));
            #endregion

            // Points the default style key at this type so that a themed style supplies the
            // template that contains PART_TreeView.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(ProjectCollectionExplorer),
                new FrameworkPropertyMetadata(typeof(ProjectCollectionExplorer)));
            // Class handlers on the item type route the drag events of every tree item to these
            // static handlers. Those handlers work only from the sender and the drag payload, with
            // no explorer instance.
            EventManager.RegisterClassHandler(
                typeof(RsVirtualisedTreeViewItem),
                RsVirtualisedTreeViewItem.DragStartedEvent,
                new RoutedEventHandler(OnDragStarted));
            EventManager.RegisterClassHandler(
                typeof(RsVirtualisedTreeViewItem),
                DragEnterEvent,
                new RoutedEventHandler(OnDragEnter));
            EventManager.RegisterClassHandler(
                typeof(RsVirtualisedTreeViewItem),
                DragLeaveEvent,
                new RoutedEventHandler(OnDragLeave));
            EventManager.RegisterClassHandler(
                typeof(RsVirtualisedTreeViewItem),
                DragOverEvent,
                new RoutedEventHandler(OnDragOver));
            EventManager.RegisterClassHandler(
                typeof(RsVirtualisedTreeViewItem),
                DropEvent,
                new RoutedEventHandler(OnDragDrop));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectCollectionExplorer"/> class.
        /// </summary>
        public ProjectCollectionExplorer()
        {
            AttachCommandBindings();
            // Without AllowDrop the drag events below are never raised on this control.
            this.AllowDrop = true;

            // Every Perforce command is bound with CanExecutePerforceCmd, so they are all enabled
            // or disabled together.
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.Refresh,
                this.ExecutePerforceRefreshCmd,
                this.CanExecutePerforceCmd);
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.Edit,
                this.ExecutePerforceCheckoutCmd,
                this.CanExecutePerforceCmd);
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.Revert,
                this.ExecutePerforceRevertCmd,
                this.CanExecutePerforceCmd);
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.RevertIfUnchanged,
                this.ExecutePerforceRevertIfUnchangedCmd,
                this.CanExecutePerforceCmd);
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.GetLatestRevision,
                this.ExecutePerforceGetLatestRevisionCmd,
                this.CanExecutePerforceCmd);
            SolvitraCommandManager.AddBinding(
                this,
                PerforceCommands.Add,
                this.ExecutePerforceAddCmd,
                this.CanExecutePerforceCmd);
        }
        #endregion

        #region Command Functions
        /// <summary>
        /// Determines whether the perforce commands can be executed on the selected explorer
        /// item.
        /// </summary>
        /// <returns>
        /// True if you can perforce for the selected item; otherwise, false.
        /// </returns>
        private bool CanExecutePerforceCmd(CanExecuteCommandData data)
        {
            // All Perforce commands share this check. They are enabled when a service exists and
            // at least one selected item is a file or the collection, even if other selected items
            // are not.
            if (ProjectCollection == null || ProjectCollection.PerforceService == null || _treeView == null)
            {
                return false;
            }

            if (!(_treeView.RealSelectedItems.Any()))
            {
                return false;
            }

            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                if (selectedItem is FileNode || selectedItem is ProjectCollectionNode)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Executes the perforce refresh functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceRefreshCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            // Only files and the collection contribute a path, and other node types are skipped.
            // With nothing collected, the service is never called.
            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            // Refresh only queries status, and the other commands repeat this query after their
            // operation. A selected item with no entry whose LocalPath matches, compared
            // case-insensitively, receives null in UpdatePerforceState.
            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }

        /// <summary>
        /// Executes the perforce check out functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceCheckoutCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            // The operation is run on all paths in one call. Status is then re-read for the same
            // paths so the nodes show the state that results from it.
            perforce.EditFiles(localPaths);

            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }

        /// <summary>
        /// Executes the perforce add functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceAddCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            perforce.AddFiles(localPaths);

            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }

        /// <summary>
        /// Executes the perforce revert functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceRevertCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            perforce.RevertFiles(localPaths);

            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }

        /// <summary>
        /// Executes the perforce revert if unchanged functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceRevertIfUnchangedCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            perforce.RevertUnchangedFiles(localPaths);

            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }
        
        /// <summary>
        /// Executes the perforce get latest revision functionality on the explorer item.
        /// </summary>
        private void ExecutePerforceGetLatestRevisionCmd(ExecuteCommandData data)
        {
            IPerforceService perforce = this.ProjectCollection.PerforceService;
            if (perforce == null)
            {
                return;
            }

            List<string> localPaths = new List<string>();
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                FileNode fileItem = selectedItem as FileNode;
                if (fileItem != null)
                {
                    localPaths.Add(fileItem.FullPath);
                }
                else
                {
                    ProjectCollectionNode collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        localPaths.Add(collectionItem.FullPath);
                    }
                }
            }

            if (localPaths.Count == 0)
            {
                return;
            }

            perforce.GetLatest(localPaths);

            IList<IPerforceFileMetaData> results = perforce.GetFileMetaData(localPaths);
            StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (object selectedItem in _treeView.RealSelectedItems)
            {
                string fileName = null;

                FileNode fileItem = selectedItem as FileNode;
                ProjectCollectionNode collectionItem = null;

                if (fileItem != null)
                {
                    fileName = fileItem.FullPath;
                }
                else
                {
                    collectionItem = selectedItem as ProjectCollectionNode;
                    if (collectionItem != null)
                    {
                        fileName = collectionItem.FullPath;
                    }
                }

                IPerforceFileMetaData matchingResult = null;
                if (results != null)
                {
                    foreach (IPerforceFileMetaData result in results)
                    {
                        string localPath = result.LocalPath;
                        if (string.Equals(localPath, fileName, comparison))
                        {
                            matchingResult = result;
                            break;
                        }
                    }
                }

                if (fileItem != null)
                {
                    fileItem.UpdatePerforceState(matchingResult);
                }
                else if (collectionItem != null)
                {
                    collectionItem.UpdatePerforceState(matchingResult);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the project collection has been loaded.
        /// </summary>
        public bool CollectionLoaded
        {
            get
            {
                return (bool)GetValue(CollectionLoadedProperty);
            }

            private set
            {
                SetValue(_collectionLoadedPropertyKey, value);
            }
        }

        /// <summary>
        /// Gets or sets the project collection view model which is displayed in the explorer.
        /// </summary>
        public ProjectCollectionNode ProjectCollection
        {
            get { return (ProjectCollectionNode)GetValue(ProjectCollectionProperty); }
            set { SetValue(ProjectCollectionProperty, value); }
        }

        /// <summary>
        /// Gets the source of the root items that are displayed in the tree view.
        /// </summary>
        public IEnumerable RootItemsSource
        {
            get { return (IEnumerable)GetValue(RootItemsSourceProperty); }
            private set { SetValue(_rootItemsSourcePropertyKey, value); }
        }

        /// <summary>
        /// Gets the currently selected models for this project collection explorer.
        /// </summary>
        [Bindable(true)]
        public IEnumerable<IHierarchyNode> SelectedItems
        {
            get { return (IEnumerable<IHierarchyNode>)GetValue(SelectedItemsProperty); }
        }
        #endregion

        /// <summary>
        /// Gets all the hierarchy nodes that are currently selected in the tree view.
        /// </summary>
        /// <returns>
        /// An enumerable list of all the currently selected hierarchy nodes.
        /// </returns>
        public IEnumerable<IHierarchyNode> GetSelectedHierarchyNodes()
        {
            // Before the template has been applied there is no tree, so the selection is empty.
            if (_treeView == null)
            {
                return Enumerable.Empty<IHierarchyNode>();
            }

            return _treeView.RealSelectedItems.OfType<IHierarchyNode>();
        }

        /// <summary>
        /// Begins the renaming of the specified item in the tree view.
        /// </summary>
        /// <param name="node">
        /// The node that is to be renamed.
        /// </param>
        public void RenameItem(IHierarchyNode node)
        {
            // Nodes that cannot be renamed are ignored silently.
            IRenameable renameable = node as IRenameable;
            if (renameable == null)
            {
                return;
            }

            object treeNode = _treeView.GetFirstTreeNode(node);
            IRenameController controller = renameable.BeginRename(treeNode);
            _treeView.BeginRename(controller);
        }
        
        /// <summary>
        /// Attempts to select the specified node within the tree view.
        /// </summary>
        /// <param name="node">
        /// The node to select within the tree view.
        /// </param>
        /// <returns>
        /// True if the item was successfully selected; otherwise, false.
        /// </returns>
        public bool SelectItem(IHierarchyNode node)
        {
            if (node == null)
            {
                return false;
            }

            // Ancestors are collected root-first by inserting at the front, because each level
            // must be expanded before its children can exist in the tree. For example, node C
            // under B under A gives [A, B].
            IHierarchyNode parent = node.Parent;
            List<IHierarchyNode> parents = new List<IHierarchyNode>();
            while (parent != null)
            {
                parents.Insert(0, parent);
                parent = parent.Parent;
            }

            foreach (IHierarchyNode itemToExpand in parents)
            {
                _treeView.ExpandItem(itemToExpand);
            }

            return _treeView.SelectItem(node);
        }

        /// <summary>
        /// Invoked whenever application code or internal processes (such as a rebuilding layout
        /// pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest
        /// terms, this means the method is called just before a UI element displays in an
        /// application.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();


            // _treeView stays null until the template provides a part named "PART_TreeView" of
            // type RsRenameTreeView. GetSelectedHierarchyNodes checks for that case.
            _treeView = this.GetTemplateChild("PART_TreeView") as RsRenameTreeView;
            if (_treeView != null)
            {
                _treeView.GetContextMenuIdCallback = this.GetContextMenuIdCallback;
                _treeView.SelectionChanged += this.OnSelectionChanged;
            }
        }

        /// <summary>
        /// A static function that is invoked whenever the project collection property changes;
        /// this function will re-process the view models for the explorer.
        /// </summary>
        /// <param name="s">
        /// The dependency object that raised the value changed callback.
        /// </param>
        /// <param name="e">
        /// The dependency property changed event arguments.
        /// </param>
        private static void OnCollectionChanged(
            DependencyObject s,
            DependencyPropertyChangedEventArgs e)
        {
            ProjectCollectionExplorer explorer = s as ProjectCollectionExplorer;
            if (explorer == null)
            {
                return;
            }

            // Unhooks the old collection so that its loaded-state changes no longer update this
            // explorer.
            ProjectCollectionNode oldCollection =
                e.OldValue as ProjectCollectionNode;
            if (oldCollection != null)
            {
                oldCollection.LoadedStateChanged -= explorer.CollectionLoadedStateChanged;
            }

            ProjectCollectionNode newCollection =
                e.NewValue as ProjectCollectionNode;
            if (newCollection == null)
            {
                // With no collection the tree shows nothing rather than keeping the old root.
                explorer.RootItemsSource = Enumerable.Empty<object>();
                explorer.CollectionLoaded = false;
                return;
            }

            newCollection.LoadedStateChanged += explorer.CollectionLoadedStateChanged;
            // The collection node itself is the single root item of the tree.
            explorer.RootItemsSource = Enumerable.Repeat(newCollection, 1);
            // Copies the current loaded state, because LoadedStateChanged only reports later
            // changes.
            explorer.CollectionLoaded = newCollection.Loaded;
        }

        /// <summary>
        /// Attaches the command bindings to the various different events to handle key presses.
        /// </summary>
        private void AttachCommandBindings()
        {
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever the effective value of the
        /// <see cref="P:AllowDrop"/> property is true and an
        /// underlying OLE drag-and-drop event occurs.
        /// </summary>
        /// <param name="e">
        /// The event data reports that one or more mouse buttons were pressed or released.
        /// </param>
        protected override void OnDragOver(DragEventArgs e)
        {
            // Tree items mark DragOver as handled in their class handler, so this override only
            // runs over parts of the control outside any item. There it refuses the drop.
            e.Effects = DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Gets called when a drag and drop begins; this should make sure that only valid
        /// elements should be freed for dragging.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event; this should be a tree view item.
        /// </param>
        /// <param name="e">
        /// The arguments surrounding the event that has been raised.
        /// </param>
        private static void OnDragStarted(object sender, RoutedEventArgs e)
        {
            // Handles the drag start for any tree item through the class handler. The tree is
            // found by walking up the visual tree from the item that raised the event.
            RsVirtualisedTreeViewItem item = sender as RsVirtualisedTreeViewItem;
            RsVirtualisedTreeView tree = item.GetVisualAncestor<RsVirtualisedTreeView>();
            object[] items = tree.RealSelectedItems;

            // First poke the list and see if there any invalid items in the selection if so
            // forget doing anything
            List<HierarchyNode> selectedNodes = new List<HierarchyNode>();
            foreach (object selectedItem in items)
            {
                // A single selected item that is not a HierarchyNode, or has no model (a
                // CoreFolderNode or a row listed under one), cancels the whole drag rather than
                // dragging the rest.
                if (!(selectedItem is HierarchyNode) || ((HierarchyNode)selectedItem).Model == null)
                {
                    return;
                }

                selectedNodes.Add(selectedItem as HierarchyNode);
            }

            // Now scan the selection list and remove any item whose parent is also in the
            // selection list
            List<HierarchyNode> addList = new List<HierarchyNode>(selectedNodes);
            // Drops any node that has a selected ancestor, because it moves with that ancestor
            // anyway. For example, with folder A and file A/b both selected, only A is dragged.
            foreach (HierarchyNode child in selectedNodes)
            {
                IHierarchyNode parent = child.Parent;
                while (parent != null)
                {
                    if (selectedNodes.Contains(parent))
                    {
                        addList.Remove(child);
                        break;
                    }

                    parent = parent.Parent;
                }
            }

            // Start dragging the remaining items
            items = addList.ToArray<object>();
            // The "ProjectItem" format is also read by the enter, leave, over and drop handlers
            // and by GetEffects. The payload must stay an object[], because every reader casts it
            // to that type.
            string format = "ProjectItem";
            DragDrop.DoDragDrop(item, new DataObject(format, items), DragDropEffects.Move);
        }

        /// <summary>
        /// Gets called when dragging over a tree view item; this function makes sure that the
        /// validity is checked.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event; this should be a tree view item.
        /// </param>
        /// <param name="e">
        /// The arguments surrounding the event that has been raised.
        /// </param>
        private static void OnDragEnter(object sender, RoutedEventArgs e)
        {
            DragEventArgs args = e as DragEventArgs;
            RsVirtualisedTreeViewItem item = sender as RsVirtualisedTreeViewItem;
            // Selecting the hovered item marks it as the drop target. OnDragLeave and OnDragDrop
            // clear that selection again.
            item.IsSelected = true;

            string format = "ProjectItem";
            args.Effects = GetEffects(item, args.Data.GetData(format));
        }

        /// <summary>
        /// Gets called when no longer dragging over a tree view item; this function makes
        /// sure that it finds out if its still a valid item.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event; this should be a tree view item.
        /// </param>
        /// <param name="e">
        /// The arguments surrounding the event that has been raised.
        /// </param>
        private static void OnDragLeave(object sender, RoutedEventArgs e)
        {
            DragEventArgs args = e as DragEventArgs;

            string format = "ProjectItem";
            object[] dragItems = args.Data.GetData(format) as object[];
            RsVirtualisedTreeViewItem item = sender as RsVirtualisedTreeViewItem;
            object context = item.DataContext;
            // Item containers may carry a VirtualisedTreeNode wrapper, so it is unwrapped to
            // compare against the dragged nodes themselves.
            if (context is VirtualisedTreeNode)
            {
                context = ((VirtualisedTreeNode)context).Item;
            }

            // Leaving one of the dragged items keeps it selected, so the drag source stays
            // highlighted while the pointer moves over it.
            foreach (object dragged in dragItems ?? new object[0])
            {
                if (object.ReferenceEquals(context, dragged))
                {
                    return;
                }
            }

            item.IsSelected = false;
            args.Effects = GetEffects(item, args.Data.GetData(format));
        }

        /// <summary>
        /// Gets called when dragging over a tree view item; this function makes sure that
        /// it validates the sender and sets the mouse cursor appropriately.
        /// </summary>
        /// <param name="sender">
        ///     The sender of the event; this should be a tree view item.
        /// </param>
        /// <param name="e">
        ///     The arguments surrounding the event that has been raised.
        /// </param>
        private static void OnDragOver(object sender, RoutedEventArgs e)
        {
            DragEventArgs args = e as DragEventArgs;

            string format = "ProjectItem";
            RsVirtualisedTreeViewItem item = sender as RsVirtualisedTreeViewItem;
            args.Effects = GetEffects(item, args.Data.GetData(format));
            e.Handled = true;
        }

        /// <summary>
        /// Gets called when droppin onto a tree view item; this function makes sure that the
        /// destination is correct and does the move to the new folder.
        /// </summary>
        /// <param name="sender">
        ///     The sender of the event; this should be a tree view item.
        /// </param>
        /// <param name="e">
        ///     The arguments surrounding the event that has been raised.
        /// </param>
        private static void OnDragDrop(object sender, RoutedEventArgs e)
        {
            // Handles a drop onto a tree item in two passes. Every dragged node is checked first,
            // and the first failure shows an error and abandons the whole drop, so nothing is
            // moved unless every node passes. Only then is each node moved.
            DragEventArgs args = e as DragEventArgs;

            string format = "ProjectItem";
            object[] dragItems = args.Data.GetData(format) as object[];
            RsVirtualisedTreeViewItem item = sender as RsVirtualisedTreeViewItem;
            object context = item.DataContext;
            IHierarchyNode destination = context as IHierarchyNode;
            if (context is VirtualisedTreeNode)
            {
                destination = ((VirtualisedTreeNode)context).Item as IHierarchyNode;
            }

            // Dropping onto a document that is not a project files the items beside it. The
            // document's parent becomes the real destination, so the parent checks below compare
            // against that folder.
            if (destination is DocumentNode && !(destination is ProjectNode))
            {
                destination = destination.Parent;
            }

            // A node with no model (a CoreFolderNode or a row listed under one) takes no drop.
            if (destination.Model == null)
            {
                item.IsSelected = false;
                return;
            }

            RsApplication application = Application.Current as RsApplication;
            IMessageBoxService messageService = application.GetService<IMessageBoxService>();
            // The dragged array holds only HierarchyNode entries, because OnDragStarted aborts the
            // drag when any selected item is not one.
            foreach (object dragged in dragItems)
            {
                HierarchyNode dragNode = dragged as HierarchyNode;
                // Compares by reference, so a node dropped on its own folder, or on a sibling
                // document that resolves to that folder, is refused.
                if (object.ReferenceEquals(dragNode.Parent, destination))
                {
                    // Stop it dragging onto the same location
                    string error = "Cannot move '{0}'. The destination folder is the same as the source folder.";
                    error = error.FormatCurrent(dragNode.Text);
                    messageService.ShowStandardErrorBox(error, null);
                    // Clears the highlight that OnDragEnter put on the target item, since no move
                    // follows.
                    item.IsSelected = false;
                    return;
                }

                // Dropping a folder onto itself or into one of its own descendants would make it
                // its own ancestor, so that case is refused.
                if (IsParentASubItem(dragNode, destination))
                {
                    // Stop it dragging into a child of itself
                    string error = "Cannot move '{0}'. The destination folder is a subfolder of the source folder.";
                    error = error.FormatCurrent(dragNode.Text);
                    messageService.ShowStandardErrorBox(error, null);
                    item.IsSelected = false;
                    return;
                }

                if (dragged is FolderNode)
                {
                    // Only folders are checked for a name clash, and only against FolderNode
                    // children. The text comparison is ordinal and case-sensitive, so "Art" and
                    // "art" do not clash.
                    foreach (IHierarchyNode child in destination.GetChildren(false))
                    {
                        if (child is FolderNode && child.Text == dragNode.Text)
                        {
                            // Stop it dragging onto a folder with the same name
                            string error = "Cannot move '{0}'. A folder with that name already exists in the destination.";
                            error = error.FormatCurrent(dragNode.Text);
                            messageService.ShowStandardErrorBox(error, null);
                            item.IsSelected = false;
                            return;
                        }
                    }
                }
            }

            // If we get to this point the drop has been deemed valid so, move the nodes
            ProjectItem destinationItem = destination.Model as ProjectItem;
            // The destination's scope is the destination item itself when it is a scope, otherwise
            // the scope that contains it.
            IProjectItemScope destinationScope = destinationItem as IProjectItemScope ?? destinationItem.Scope;
            foreach (object dragged in dragItems)
            {
                HierarchyNode dragNode = dragged as HierarchyNode;
                ProjectItem dragItem = dragNode.Model;
                IProjectItemScope dragScope = dragItem.Scope;
                // Captured before any reparenting, because ModifiedScopeNode is read again after
                // the move and may then point at a different node.
                IHierarchyNode modifiedScopeNodeBefore = dragNode.ModifiedScopeNode;
                IHierarchyNode oldParent = dragNode.Parent;

                // The project scope is changed before reparenting, and only when it differs, so a
                // move within one scope leaves the scope untouched.
                if (!object.ReferenceEquals(destinationScope, dragScope))
                {
                    dragItem.ChangeProjectScope(destinationScope);
                }

                // The model is reparented first, then the node is added to the destination before
                // it leaves its old parent, and only then is its Parent pointer switched.
                // oldParent was read before this block because dragNode.Parent no longer points at
                // it afterwards.
                dragNode.Model.ChangeParent(destination.Model);
                destination.AddChild(dragNode);
                oldParent.RemoveChild(dragNode);
                dragNode.ChangeParent(destination);

                IHierarchyNode modifiedScopeNodeAfter = dragNode.ModifiedScopeNode;
                // Both the old and the new scope node are flagged as modified, because a move
                // changes what each one contains. When they are the same node it is simply flagged
                // twice.
                modifiedScopeNodeBefore.IsModified = true;
                modifiedScopeNodeAfter.IsModified = true;
            }
        }

        /// <summary>
        /// Determines whether the specified parent node is the specified root node or has it as
        /// one of its parents.
        /// </summary>
        /// <param name="root">
        /// The root node.
        /// </param>
        /// <param name="parent">
        /// The parent node.
        /// </param>
        /// <returns>
        /// True if the specified parent node is the specified root node or has it as one of its
        /// parents; otherwise, false.
        /// </returns>
        private static bool IsParentASubItem(HierarchyNode root, IHierarchyNode parent)
        {
            // The walk starts at the parent itself, so a drop onto the root is refused. For
            // example, with root A and parent A/B/C, it checks C, B and then A, and returns true.
            IHierarchyNode current = parent;
            while (current != null)
            {
                if (object.ReferenceEquals(root, current))
                {
                    return true;
                }

                current = current.Parent;
            }

            return false;
        }

        /// <summary>
        /// Gets the drag drop effect for when the specified data is being dragged over the
        /// specified tree view item.
        /// </summary>
        /// <param name="item">
        /// The tree view item that the data is being dragged over.
        /// </param>
        /// <param name="data">
        /// The data to validate.
        /// </param>
        /// <returns>
        /// The drag drop effect for when the specified data is being dragged over the specified
        /// tree view item.
        /// </returns>
        private static DragDropEffects GetEffects(
            RsVirtualisedTreeViewItem item, object data)
        {
            // A payload that is absent or not an object[] accepts no drop.
            object[] dragItems = data as object[];
            if (dragItems == null)
            {
                return DragDropEffects.None;
            }

            bool anyRoots = false;
            foreach (object dragged in dragItems)
            {
                HierarchyNode node = dragged as HierarchyNode;
                // A dragged node whose scope node is the collection itself sits directly under the
                // collection. Such nodes may only land on the collection or on a collection
                // folder.
                if (node.ProjectItemScopeNode is ProjectCollectionNode)
                {
                    anyRoots = true;
                    break;
                }
            }

            if (anyRoots)
            {
                // Validate that the dragged item is OK to drop the root somewhere
                object context = item.DataContext;
                if (context is VirtualisedTreeNode)
                {
                    context = ((VirtualisedTreeNode)context).Item;
                }

                if (context is ProjectCollectionNode)
                {
                    return DragDropEffects.Move;
                }

                if (context is CollectionFolderNode)
                {
                    return DragDropEffects.Move;
                }
                else
                {
                    return DragDropEffects.None;
                }
            }
            else
            {
                // Any other drag shows Move everywhere, so the real checks happen in OnDragDrop
                // and errors appear only once the mouse is released.
                return DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Gets invoked whenever the collection node loaded state value changes.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The arguments surrounded the value changed.
        /// </param>
        private void CollectionLoadedStateChanged(
            object sender,
            ValueChangedEventArgs<bool> e)
        {
            CollectionLoaded = e.NewValue;
            // An unloaded collection leaves nothing to act on, so the selection is cleared. That
            // also pushes an empty selection through OnSelectionChanged.
            if (!e.NewValue && _treeView != null)
            {
                 _treeView.UnselectAll();
            }
        }

        /// <summary>
        /// Gets the id to the context menu for the specified node.
        /// </summary>
        /// <param name="item">
        /// The item the context menu will be shown for.
        /// </param>
        /// <returns>
        /// The menu id for the specified tree item.
        /// </returns>
        private Guid GetContextMenuIdCallback(object item)
        {
            // The first matching type wins, so a type that derives from one tested later must be
            // tested before it. Unlisted node types get Guid.Empty.
            if (item is CollectionFolderNode)
            {
                return ProjectCommandIds.CollectionFolderContextMenu;
            }
            else if (item is ProjectCollectionNode)
            {
                return ProjectCommandIds.CollectionContextMenu;
            }
            else if (item is ProjectNode)
            {
                return ProjectCommandIds.ProjectContextMenu;
            }
            else if (item is ProjectFolderNode)
            {
                return ProjectCommandIds.ProjectFolderContextMenu;
            }
            else if (item is ProjectDynamicFolderNode)
            {
                return ProjectCommandIds.ProjectDynamicFolderContextMenu;
            }
            else if (item is FileNode)
            {
                return ProjectCommandIds.ProjectItemContextMenu;
            }

            return Guid.Empty;
        }

        /// <summary>
        /// Gets all the hierarchy nodes that are currently selected in the tree view.
        /// </summary>
        /// <returns>
        /// An enumerable list of all the currently selected hierarchy nodes.
        /// </returns>
        private IEnumerable<IHierarchyNode> GetSelectedResolver(CommandData commandData)
        {
            return GetSelectedHierarchyNodes();
        }

        /// <summary>
        /// Invoked when the <see cref="E:System.Windows.Controls.Primitives.Selector.SelectionChanged"/>
        /// event occurs.
        /// </summary>
        /// <param name="sender">
        /// The sender of the event.
        /// </param>
        /// <param name="e">
        /// The selection changed event arguments.
        /// </param>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IEnumerable<IHierarchyNode> selection =
                _treeView.RealSelectedItems.OfType<IHierarchyNode>();

            // The same selection is published both on the read-only SelectedItems property and on
            // the collection node, so bindings and collection-level commands see the same items.
            SetValue(_selectedItemsPropertyKey, selection);
            if (this.ProjectCollection != null)
            {
                this.ProjectCollection.SelectedItems = selection;
            }
        }
    }
} // LORVIVIO.Project.View
