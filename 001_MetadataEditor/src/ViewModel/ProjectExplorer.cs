using System.Windows;
using MetadataEditor.Resources;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;

namespace MetadataEditor.ViewModel
{
    /// <summary>
    /// Represents a tool window that displays the hierachy within the collection that has been
    /// loaded into the environment.
    /// </summary>
    internal sealed class ProjectExplorer : ToolWindowItem
    {
        #region Fields
        /// <summary>
        /// The private field for the <see cref="CollectionNode"/> property.
        /// </summary>
        private ProjectCollectionNode _collectionNode;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectExplorer"/> class.
        /// </summary>
        /// <param name="collectionNode">
        /// The project collection node this project explorer is been placed into.
        /// </param>
        /// <param name="parentPane">
        /// The parent docking pane the explorer will be initially placed in.
        /// </param>
        public ProjectExplorer(ProjectCollectionNode collectionNode, DockingPane parentPane)
            : base(parentPane, StringTable.ProjectExplorerTitle)
        {
            // The explorer content template binds to CollectionNode; the node is only held, so
            // events are not subscribed here.
            _collectionNode = collectionNode;
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;
            // Like the class view, this requires the main window to be a MainWindow that already
            // exists when the tool window is built.
            this.Content = mainWindow.TryFindResource("Explorer");
            ((FrameworkElement)this.Content).DataContext = this;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the project collection this explorer shows.
        /// </summary>
        public ProjectCollectionNode CollectionNode
        {
            get { return _collectionNode; }
        }
        #endregion
    } // MetadataEditor.ViewModel.ProjectExplorer {Class}
} // MetadataEditor.ViewModel {Namespace}
