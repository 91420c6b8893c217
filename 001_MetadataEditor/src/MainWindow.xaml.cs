using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.Controls.Perforce;
using LORVIVIO.Editor.Model;
using LORVIVIO.Editor.SharedCommands;
using LORVIVIO.Editor.View;
using LORVIVIO.Editor.View.Controls.Perforce;
using LORVIVIO.Editor.View.Dialogs;
using LORVIVIO.Metadata.Commands;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.View;
using LORVIVIO.Project.View.Dialogs;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;
using MetadataEditor.Commands;

namespace MetadataEditor
{
    /// <summary>
    /// The main window: hosts the tool and document panes, the main menu, and binds every
    /// application command to its action.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Fields
        /// <summary>
        /// The name of the recent list holding opened projects and collections.
        /// </summary>
        private const String RecentListName = "Projects and Collections";

        /// <summary>
        /// The command run by the entries of the recent list.
        /// </summary>
        private static readonly RoutedCommand OpenRecentCommand = new RoutedCommand("OpenRecent", typeof(MainWindow));

        /// <summary>
        /// The application this is the main window of.
        /// </summary>
        private App _app;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MainWindow"/> class.
        /// </summary>
        internal MainWindow(App app)
        {
            _app = app;
            this.InitializeComponent();
            MainWindowDataContext dataContext = new MainWindowDataContext(this);
            this.DataContext = dataContext;
            app.SetViewSite(dataContext.ViewSite);
            app.SetFileWatcher(new FileWatcherManager());
            app.SetBackupManager(new FileBackupManager(Path.Combine(Path.GetTempPath(), "MetadataEditor", "Backups"), TimeSpan.FromMinutes(5)));
            this.BindActions();
            CommandManager.AddPreviewExecutedHandler(this, (s, e) => { if (e.Command is SolvitraRoutedCommand) { this.CommitEditedText(); } });
            this.RegisterMenus();
            this.Explorer.MouseDoubleClick += this.OnExplorerDoubleClick;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the project explorer control.
        /// </summary>
        private ProjectCollectionExplorer Explorer
        {
            get { return (ProjectCollectionExplorer)this.Resources["Explorer"]; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the locked arguments for the project commands from the current state of the
        /// explorer and the view site.
        /// </summary>
        public ProjectCommandArgs CommandResolver(CommandData commandData = null)
        {
            MainWindowDataContext dataContext = (MainWindowDataContext)this.DataContext;
            ProjectCollectionExplorer explorer = this.Explorer;
            List<IHierarchyNode> selection = explorer.GetSelectedHierarchyNodes().ToList();
            ProjectCommandArgs args = new ProjectCommandArgs
            {
                CollectionNode = dataContext.CollectionNode,
                SelectedNodes = selection,
                SelectionCount = selection.Count,
                ViewSite = dataContext.ViewSite,
                OpenedDocuments = dataContext.ViewSite.AllDocuments.ToList(),
                NodeSelectionDelegate = node => explorer.SelectItem(node),
                NodeRenameDelegate = explorer.RenameItem,
            };
            args.Lock();
            return args;
        }

        /// <summary>
        /// Writes the text being typed in the focused text box to its source, before a command or the close check reads it.
        /// </summary>
        internal void CommitEditedText()
        {
            (Keyboard.FocusedElement as TextBox)?.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        }

        /// <summary>
        /// Creates every action and binds it to its command; the save commands are bound at the
        /// explorer, the document host and the window, the nearest to the focus winning.
        /// </summary>
        private void BindActions()
        {
            ProjectCommandResolver resolver = this.CommandResolver;
            MainWindowDataContext dataContext = (MainWindowDataContext)this.DataContext;
            OpenCollectionAction openCollection = new OpenCollectionAction(resolver);
            openCollection.CollectionOpened += (s, e) =>
            {
                _app.AddToMruList(RecentListName, e.FullPath);
                foreach (FileNode node in e.Collection.PreviouslyOpenedDocuments.Select(e.Collection.FindNodeWithFullPath).OfType<FileNode>().ToList())
                {
                    ProjectCommands.OpenFileFromProject.Execute(node, this);
                }
            };
            _app.GetService<IDocumentManagerService>().CollectionClosing += (s, e) =>
            {
                int index = 0;
                if (e.Collection.Loaded && !e.Collection.IsTemporaryFile)
                {
                    e.Collection.SetOpenedDocuments(dataContext.ViewSite.AllDocuments.ToDictionary(d => d.FullPath, d => index++));
                }
            };
            dataContext.CollectionNode.ProjectFailed += (s, e) => _app.GetService<IMessageBoxService>().ShowStandardErrorBox(e.Exception.Message, null);
            Func<UndoEngine> undoEngine = () => dataContext.ViewSite.ActiveDocument?.UndoEngine;
            SolvitraCommandManager.AddBinding(this, ApplicationCommands.Undo, d => undoEngine().Undo(), d => undoEngine()?.CanUndo == true);
            SolvitraCommandManager.AddBinding(this, ApplicationCommands.Redo, d => undoEngine().Redo(), d => undoEngine()?.CanRedo == true);
            OpenProjectAction openProject = new OpenProjectAction(resolver);
            openProject.ProjectOpened += (s, e) => _app.AddToMruList(RecentListName, e.FullPath, "Project");
            Dictionary<ICommand, ICommandAction> actions = new Dictionary<ICommand, ICommandAction>
            {
                { ProjectCommands.OpenProjectCollectionFile, openCollection },
                { ProjectCommands.OpenProjectFile, openProject },
                { ProjectCommands.CreateNewProject, new CreateNewProjectAction(resolver) },
                { ProjectCommands.AddNewProject, new AddNewProjectAction(resolver) },
                { ProjectCommands.AddExistingProject, new AddExistingProjectAction(resolver) },
                { ProjectCommands.AddCollectionFolder, new AddCollectionFolderAction(resolver) },
                { ProjectCommands.AddProjectFolder, new AddProjectFolderAction(resolver) },
                { ProjectCommands.AddProjectDynamicFolder, new AddProjectDynamicFolderAction(resolver) },
                { ProjectCommands.Regenerate, new RegenerateAction(resolver) },
                { ProjectCommands.AddNewItem, new AddNewItemAction(resolver) },
                { ProjectCommands.AddExistingItem, new AddExistingItemAction(resolver) },
                { ProjectCommands.OpenFileFromProject, new OpenFileFromProjectAction(resolver) },
                { ProjectCommands.OpenProjectProperties, new OpenProjectPropertiesAction(resolver) },
                { ProjectCommands.LocateInExplorer, new LocateInExplorerAction(resolver) },
                { ProjectCommands.OpenContainingFolder, new OpenContainingFolderAction(resolver) },
                { ProjectCommands.OpenCommandPrompt, new OpenCommandPromptAction(resolver) },
                { ProjectCommands.ReloadProject, new ReloadProjectAction(resolver) },
                { ProjectCommands.UnloadProject, new UnloadProjectAction(resolver) },
                { ProjectCommands.CloseProjectCollection, new CloseCollectionAction(resolver) },
                { SolvitraCommands.Save, new FallbackSaveAction(resolver) },
                { SolvitraCommands.SaveAs, new FallbackSaveAction(resolver) },
                { SolvitraCommands.SaveAll, new SaveAllAction(resolver) },
                { OpenRecentCommand, new OpenRecentProjectAction(resolver, openCollection) },
                { MetadataCommands.ValidateProjectDefinitions, new ValidateProjectDefinitionsAction(this.CommandResolver) },
            };
            foreach (KeyValuePair<ICommand, ICommandAction> pair in actions)
            {
                pair.Value.AddBinding(pair.Key, this);
            }

            // The resource actions take their arguments from the command parameter only, so they
            // are run here with the resolved arguments.
            ResourceFileAction resourceFile = new ResourceFileAction(_app);
            SolvitraCommandManager.AddBinding(this, MetadataCommands.ResourceFile, d => resourceFile.Execute(this.CommandResolver(d)), d => resourceFile.CanExecute(this.CommandResolver(d)));
            SaveAndResourceFileAction saveAndResourceFile = new SaveAndResourceFileAction(_app);
            SolvitraCommandManager.AddBinding(this, MetadataCommands.SaveAndResourceFile, d => saveAndResourceFile.Execute(this.CommandResolver(d)), d => saveAndResourceFile.CanExecute(this.CommandResolver(d)));

            new SaveItemAction(resolver).AddBinding(SolvitraCommands.Save, this.Explorer);
            new SaveItemAsAction(resolver).AddBinding(SolvitraCommands.SaveAs, this.Explorer);
            new SaveDocumentAction(resolver).AddBinding(SolvitraCommands.Save, this.DocumentHost);
            new SaveDocumentAsAction(resolver).AddBinding(SolvitraCommands.SaveAs, this.DocumentHost);
        }

        /// <summary>
        /// Fills the main menu and registers the commands of the explorer's and the tunable
        /// control's context menus (a null command is a separator).
        /// </summary>
        private void RegisterMenus()
        {
            RoutedCommand[] save = { null, SolvitraCommands.Save, SolvitraCommands.SaveAs };
            RoutedCommand[] perforce = { null, PerforceCommands.Refresh, PerforceCommands.GetLatestRevision, PerforceCommands.Edit, PerforceCommands.Add, PerforceCommands.Revert, PerforceCommands.RevertIfUnchanged };
            RoutedCommand[] addProject = { ProjectCommands.AddNewProject, ProjectCommands.AddExistingProject, ProjectCommands.AddCollectionFolder };
            RoutedCommand[] addItem = { ProjectCommands.AddNewItem, ProjectCommands.AddExistingItem, ProjectCommands.AddProjectFolder, ProjectCommands.AddProjectDynamicFolder };
            RoutedCommand[] project = { null, ProjectCommands.ReloadProject, ProjectCommands.UnloadProject, ProjectCommands.OpenProjectProperties, ProjectCommands.OpenContainingFolder, ProjectCommands.OpenCommandPrompt };
            RoutedCommand[] metadata = { MetadataCommands.ValidateProjectDefinitions, MetadataCommands.ResourceFile, MetadataCommands.SaveAndResourceFile };
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.CollectionContextMenu, addProject.Concat(save).Concat(new RoutedCommand[] { ProjectCommands.CloseProjectCollection }).Concat(perforce));
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.CollectionFolderContextMenu, addProject);
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.ProjectContextMenu, addItem.Concat(save).Concat(project).Concat(new RoutedCommand[] { null, MetadataCommands.ValidateProjectDefinitions }));
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.ProjectFolderContextMenu, addItem);
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.ProjectDynamicFolderContextMenu, addItem.Concat(new RoutedCommand[] { ProjectCommands.Regenerate }));
            SolvitraCommandManager.AddContextMenu(ProjectCommandIds.ProjectItemContextMenu, new RoutedCommand[] { ProjectCommands.OpenFileFromProject, ProjectCommands.OpenContainingFolder }.Concat(save).Concat(perforce));
            SolvitraCommandManager.AddContextMenu(
                MetadataCommandIds.TreeListViewItemContextMenu,
                new RoutedCommand[]
                {
                    SolvitraCommands.Copy, SolvitraCommands.Paste, SolvitraCommands.Delete, MetadataCommands.CopyTunableName, MetadataCommands.CopyTunableType, null,
                    MetadataCommands.AddNewMetadataItem, MetadataCommands.InsertNewMetadataItemAbove, MetadataCommands.InsertNewMetadataItemBelow,
                    MetadataCommands.MoveMetadataItemUp, MetadataCommands.MoveMetadataItemDown, MetadataCommands.ChangePointerType, MetadataCommands.ResetToDefault, null,
                    SolvitraCommands.Expand, SolvitraCommands.ExpandAll, SolvitraCommands.Collapse, SolvitraCommands.CollapseAll,
                });

            MenuItem file = CreateMenu("_File", ProjectCommands.OpenProjectCollectionFile, ProjectCommands.OpenProjectFile, ProjectCommands.CreateNewProject, ProjectCommands.CloseProjectCollection);
            file.Items.Add(CommandMenuBuilder.CreateMruMenuItem("Recent Projects and Collections", RecentListName, OpenRecentCommand));
            AddItems(file, save.Concat(new RoutedCommand[] { SolvitraCommands.SaveAll }));
            this.MainMenu.Items.Add(file);
            this.MainMenu.Items.Add(CreateMenu("_Edit", ApplicationCommands.Undo, ApplicationCommands.Redo, null, SolvitraCommands.Copy, SolvitraCommands.Paste, SolvitraCommands.Delete));
            this.MainMenu.Items.Add(CreateMenu("_Project", addProject.Concat(new RoutedCommand[] { null }).Concat(addItem).Concat(new RoutedCommand[] { ProjectCommands.Regenerate, ProjectCommands.LocateInExplorer }).Concat(project).ToArray()));
            this.MainMenu.Items.Add(CreateMenu("_Metadata", metadata));
        }

        /// <summary>
        /// Creates a top-level menu showing the specified commands.
        /// </summary>
        private static MenuItem CreateMenu(String header, params RoutedCommand[] commands)
        {
            MenuItem menu = new MenuItem { Header = header };
            AddItems(menu, commands);
            return menu;
        }

        /// <summary>
        /// Adds one item per command to the menu; a null command adds a separator.
        /// </summary>
        private static void AddItems(MenuItem menu, IEnumerable<RoutedCommand> commands)
        {
            foreach (RoutedCommand command in commands)
            {
                menu.Items.Add(command == null ? (Control)new Separator() : CommandMenuBuilder.CreateMenuItem(command, null));
            }
        }

        /// <summary>
        /// Opens the file node double-clicked in the explorer.
        /// </summary>
        private void OnExplorerDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            FileNode file = this.Explorer.GetSelectedHierarchyNodes().OfType<FileNode>().FirstOrDefault();
            if (file != null)
            {
                ProjectCommands.OpenFileFromProject.Execute(file, this.Explorer);
            }
        }

        /// <summary>
        /// Closes the document whose tab close button was clicked, asking to save it first.
        /// </summary>
        private void OnCloseDocumentClicked(Object sender, RoutedEventArgs e)
        {
            try
            {
                _app.GetService<IDocumentManagerService>().CloseDocument((DocumentItem)((FrameworkElement)sender).DataContext, true);
            }
            catch (OperationCanceledException)
            {
            }
        }
        #endregion
    } // MainWindow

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
            return new ItemDefinitions.CollectionDefinition();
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
