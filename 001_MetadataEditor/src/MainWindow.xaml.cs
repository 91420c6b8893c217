using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Editor.View;
using LORVIVIO.Editor.View.Controls.Perforce;
using LORVIVIO.Editor.View.Dialogs;
using LORVIVIO.Metadata.UI.Commands;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.View.Dialogs;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace MetadataEditor
{
    /// <summary>
    /// MainWindow.xaml view data context.
    /// </summary>
    internal sealed class MainWindowDataContext : NotifyPropertyChangedBase
    {
        #region Fields
        /// <summary>
        /// Private field holding the class view tool window.
        /// </summary>
        private ViewModel.ClassViewTool _classView;

        /// <summary>
        /// Private field used for the <see cref="CollectionNode"/> property.
        /// </summary>
        private ProjectCollectionNode _collectionNode;

        /// <summary>
        /// Private field holding the project explorer tool window.
        /// </summary>
        private ViewModel.ProjectExplorer _projectExplorer;

        /// <summary>
        /// Private field used for the <see cref="ViewSite"/> property.
        /// </summary>
        private ViewSite _viewSite;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MainWindowDataContext"/> class.
        /// </summary>
        /// <param name="window">
        /// The main window.
        /// </param>
        public MainWindowDataContext(MainWindow window)
        {
            // The project collection must be created before the view site, because the tool
            // windows built there take _collectionNode and would otherwise receive null.
            this.InitialiseProjectCollection();
            this.InitialiseViewSite();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the node that represents the entire project collection.
        /// </summary>
        public ProjectCollectionNode CollectionNode
        {
            get { return _collectionNode; }
        }

        /// <summary>
        /// Gets the view site used within this application.
        /// </summary>
        public ViewSite ViewSite
        {
            get { return _viewSite; }
            private set { SetProperty(ref _viewSite, value, "ViewSite"); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Initialises the project item definitions for this application.
        /// </summary>
        private ProjectCollectionDefinition InitialiseProjectDefinitions()
        {
            ProjectCollectionDefinition definition = new ItemDefinitions.CollectionDefinition();
            return definition;
        }

        /// <summary>
        /// Initialises the project collection node.
        /// </summary>
        private void InitialiseProjectCollection()
        {
            ProjectCollectionDefinition definition = this.InitialiseProjectDefinitions();
            _collectionNode = new ProjectCollectionNode(definition);
            // The Perforce service is attached as soon as the node exists, so the tool windows
            // created later already get a node with version-control support.
            _collectionNode.PerforceService = new LORVIVIO.Editor.Controls.Perforce.PerforceService();
        }

        /// <summary>
        /// Initialises the view site that is to be used by the main application window.
        /// </summary>
        private void InitialiseViewSite()
        {
            // This assigns the field directly, so no ViewSite change notification is raised; the
            // constructor runs before any binding can observe the property.
            _viewSite = ViewSite.CreateMainViewSite();

            ToolWindowPane toolWindowPane = new ToolWindowPane(_viewSite);
            // Both tool windows share one pane and one collection node, so the class view and
            // project explorer show the same project collection.
            _classView = new ViewModel.ClassViewTool(_collectionNode, toolWindowPane);
            _projectExplorer = new ViewModel.ProjectExplorer(_collectionNode, toolWindowPane);

            // Star sizing divides the root group's width by weight: the tool pane takes 2 parts of
            // 9 (2 / (2 + 7), about 22%) and the document pane takes the remaining 7 parts.
            toolWindowPane.SplitterLength = new LORVIVIO.Editor.Controls.Dock.SplitterLength(2.0, LORVIVIO.Editor.Controls.Dock.SplitterUnitType.Star);
            // The project explorer is inserted at index 0 and the class view at index 1, which
            // fixes their order inside the shared tool pane.
            toolWindowPane.InsertChild(0, _projectExplorer);
            toolWindowPane.InsertChild(1, _classView);

            DocumentPane documentPane = new DocumentPane(_viewSite);
            documentPane.SplitterLength = new LORVIVIO.Editor.Controls.Dock.SplitterLength(7.0, LORVIVIO.Editor.Controls.Dock.SplitterUnitType.Star);

            // The tool pane goes in at index 0 and the document pane at index 1, so the tool pane
            // sits before the wider document area.
            _viewSite.RootGroup.InsertChild(0, toolWindowPane);
            _viewSite.RootGroup.InsertChild(1, documentPane);
        }
        #endregion
    } // MainWindowDataContext
}
