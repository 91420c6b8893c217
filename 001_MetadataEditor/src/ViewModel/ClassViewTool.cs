using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using MetadataEditor.Resources;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.ViewModel.ClassView;
using LORVIVIO.Metadata.ViewModel.Project;
using LORVIVIO.Project.ViewModel;

namespace MetadataEditor.ViewModel
{
    /// <summary>
    /// Represents a tool window that displays class view of the definitions that are in the major projects.
    /// </summary>
    internal sealed class ClassViewTool : ToolWindowItem
    {
        #region Fields
        /// <summary>
        /// Used to lock the projects collection so that it is accessed correctly when the views
        /// are enabled for collection synchronisation.
        /// </summary>
        private Object _lock = new Object();

        /// <summary>
        /// The private reference to the collection of project nodes that are been displayed for
        /// class view.
        /// </summary>
        private ObservableCollection<ClassViewProjectNode> _projects;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ClassViewTool"/> class.
        /// </summary>
        /// <param name="collectionNode">
        /// The project collection node this window should display classes for.
        /// </param>
        /// <param name="parentPane">
        /// The parent docking pane for this window.
        /// </param>
        public ClassViewTool(ProjectCollectionNode collectionNode, DockingPane parentPane)
            : base(parentPane, StringTable.ClassViewTitle)
        {
            // Subscribed for the life of the collection node; nothing here unsubscribes, so the
            // node keeps this window alive.
            _projects = new ObservableCollection<ClassViewProjectNode>();
            collectionNode.ProjectLoaded += this.OnProjectLoaded;
            collectionNode.ProjectUnloaded += this.OnProjectUnloaded;
            collectionNode.LoadedStateChanged += this.OnCollectionLoadedChanged;

            // Assumes the application's main window is a MainWindow that is already created;
            // otherwise mainWindow is null and this throws.
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            this.Content = mainWindow.TryFindResource("ClassView");
            ((FrameworkElement)this.Content).DataContext = this;
            // Synchronisation is enabled on the main window's dispatcher because it has to be
            // registered on the UI thread; until that queued call runs, changes made off the UI
            // thread are not yet synchronised.
            mainWindow.Dispatcher.BeginInvoke(new Action(() =>
                {
                    BindingOperations.EnableCollectionSynchronization(_projects, _lock);
                }));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the collection of project view models that need to be displays in the view.
        /// </summary>
        public ObservableCollection<ClassViewProjectNode> Projects
        {
            get { return _projects; }
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Called whenever the loaded state of the project collection that is been represented by this
        /// window changes.
        /// </summary>
        /// <param name="sender">
        /// The sender of this event; the project collection node whose state has changed.
        /// </param>
        /// <param name="e">
        /// The arguments that describe the loaded state changed event.
        /// </param>
        private void OnCollectionLoadedChanged(object sender, ValueChangedEventArgs<bool> e)
        {
            // Only an unload clears the list; when the collection loads again, each project
            // arrives through OnProjectLoaded.
            if (e.NewValue == false)
            {
                // Every change to _projects takes this same lock, matching the lock given to
                // EnableCollectionSynchronization so bound views read a consistent list.
                lock (_lock)
                {
                    _projects.Clear();
                }
            }
        }

        /// <summary>
        /// Called whenever a project has been loaded into the environment.
        /// </summary>
        /// <param name="sender">
        /// The sender of this event; the project collection node that owns the project.
        /// </param>
        /// <param name="e">
        /// The event arguments that describe the project that has been loaded.
        /// </param>
        private void OnProjectLoaded(object sender, ProjectLoadedStateChangedEventArgs e)
        {
            lock (_lock)
            {
                // A project that is not a StandardProjectNode is passed in as null rather than
                // skipped.
                _projects.Add(new ClassViewProjectNode(e.Project as StandardProjectNode));
            }
        }

        /// <summary>
        /// Called whenever a project has been removed from the environment.
        /// </summary>
        /// <param name="sender">
        /// The sender of this event; the project collection node that owns the project.
        /// </param>
        /// <param name="e">
        /// The event arguments that describe the project that has been removed.
        /// </param>
        private void OnProjectUnloaded(object sender, ProjectLoadedStateChangedEventArgs e)
        {
            lock (_lock)
            {
                // Matched by reference, and only the first match is removed; the break also avoids
                // changing the collection while enumerating it.
                foreach (ClassViewProjectNode node in _projects)
                {
                    if (Object.ReferenceEquals(node.StandardProject, e.Project))
                    {
                        _projects.Remove(node);
                        break;
                    }
                }
            }
        }
        #endregion
    } // MetadataEditor.ViewModel.ClassViewTool {Class}
} // MetadataEditor.ViewModel {Namespace}
