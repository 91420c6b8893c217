using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using MetadataEditor.Commands;
using MetadataEditor.Resources;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Editor.Controls.Dock;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.Controls.Perforce;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.ViewModel.Project;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.ViewModel;

namespace MetadataEditor
{
    /// <summary>
    /// The metadata editor application.
    /// </summary>
    public class App : RsApplication
    {
        #region Fields
        /// <summary>
        /// Used to provide perforce source control functionality.
        /// </summary>
        private IPerforceService _perforceService;
        
        /// <summary>
        /// Used to provide document management functionality.
        /// </summary>
        private IDocumentManagerService _documentManagerService;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
            : base()
        {
            // Both services are created once and shared; GetService returns these same instances
            // on every request.
            _perforceService = new PerforceService();
            _documentManagerService = new MetadataDocumentService(this);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether to make the layout of this application persistent
        /// between start up's.
        /// </summary>
        protected override bool MakeLayoutPersistent
        {
            get { return true; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Program entry point
        /// </summary>
        [STAThreadAttribute()]
        public static void Main()
        {
            // The application shuts down when the main window closes, even if tool or dialog
            // windows remain open.
            RsApplication.OnEntry(new App { ShutdownMode = ShutdownMode.OnMainWindowClose }, ApplicationMode.EarlyLoad);
        }

        /// <summary>
        /// Determines if the application can close without prompting the user whether the
        /// window should actually close or not.
        /// 
        /// This can help speed up the shutting down of an application when there is no
        /// data to save at the time the program is exiting.
        /// </summary>
        /// <param name="windows">
        /// The collection of windows that is currently open and could get closed.
        /// </param>
        /// <returns>
        /// True if the window the collection uses can be immediately closed without creating
        /// cancel event arguments and calling <see cref="HandleWindowsClosing"/>; otherwise,
        /// false.
        /// </returns>
        public override bool CanCloseWithoutInteraction(ISet<Window> windows)
        {
            // we need to check for modified files when we are shutting the application down
            return false;
        }

        /// <summary>
        /// Returns an object that represents a service provided by the System.Windows.Application
        /// that contains the application.
        /// </summary>
        /// <param name="serviceType">
        /// An object that specifies the type of service object to get.
        /// </param>
        /// <returns>
        /// A service object of type <paramref name="serviceType"/>.-or- null if there is no
        /// service object of type <paramref name="serviceType"/>.
        /// </returns>
        public override object GetService(Type serviceType)
        {
            // The dialog and add-view services are created anew on each request, unlike the
            // Perforce and document services.
            if (serviceType == typeof(ICommonDialogService))
            {
                return new MetadataCommonDialogService();
            }

            if (serviceType == typeof(IProjectAddViewService))
            {
                return new MetadataAddViewService();
            }

            if (serviceType == typeof(IPerforceService))
            {
                return _perforceService;
            }

            if (serviceType == typeof(IDocumentManagerService))
            {
                return _documentManagerService;
            }

            return base.GetService(serviceType);
        }

        /// <summary>
        /// When overridden in a derived class gets called whenever any of the windows that this
        /// window collection owns are closing. The argument defines whether the windows are
        /// actually closing or not. This allows for clean up to happen (or the temporary
        /// suppression of windows closing).
        /// </summary>
        /// <param name="windows">
        /// The collection of windows that are closing.
        /// </param>
        /// <param name="e">
        /// The event argument that defines whether these windows are closing or are trying to
        /// close.
        /// </param>
        public override void HandleWindowsClosing(ISet<Window> windows, CancelEventArgs e)
        {
            // Only closing the main window triggers closing the collection; other windows close
            // without a prompt.
            MainWindow mainWindow = this.MainWindow as MainWindow;
            if (mainWindow == null)
            {
                return;
            }

            if (!windows.Contains(mainWindow))
            {
                return;
            }

            mainWindow.CommitEditedText();
            try
            {
                CloseCollectionAction closeAction = new CloseCollectionAction(this);
                // A user cancelling the save or close prompt surfaces as
                // OperationCanceledException, which is turned into cancelling the window close.
                closeAction.Execute(mainWindow.CommandResolver());
            }
            catch (OperationCanceledException)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sets the backup manager that this application should use.
        /// </summary>
        /// <param name="backupManager">
        /// The backup manager that this application should use.
        /// </param>
        internal void SetBackupManager(FileBackupManager backupManager)
        {
            _documentManagerService.SetBackupManager(backupManager);
        }

        /// <summary>
        /// Sets the file watcher that this application should use.
        /// </summary>
        /// <param name="fileWatcher">
        /// The file watcher that this application should use.
        /// </param>
        internal void SetFileWatcher(FileWatcherManager fileWatcher)
        {
            _documentManagerService.SetFileWatcher(fileWatcher);
        }

        /// <summary>
        /// Sets the view site that the document manager service should use to host the files.
        /// </summary>
        /// <param name="viewSite">
        /// The view site.
        /// </param>
        internal void SetViewSite(ViewSite viewSite)
        {
            _documentManagerService.SetViewSite(viewSite);
        }

        /// <summary>
        /// Creates the window that this application will use as its main window.
        /// </summary>
        /// <returns>
        /// The window that this application will use as its main window.
        /// </returns>
        protected override Window CreateMainWindow()
        {
            return new MainWindow(this);
        }

        /// <summary>
        /// Called when this application has started loading and the main window is about to be
        /// shown.
        /// </summary>
        /// <param name="mainWindow">
        /// The window that is about to be shown.
        /// </param>
        protected override async Task OnMainWindowShown(Window mainWindow)
        {
            MainWindowDataContext dataContext = Application.Current.MainWindow.DataContext as MainWindowDataContext;
            if (dataContext == null)
            {
                return;
            }

            string commandline = null;
            // The file-existence check runs off the UI thread; with no argument commandline is
            // null, File.Exists returns false, and nothing is opened.
            await Task.Factory.StartNew(() =>
                {
                    commandline = this.TrailingArguments.FirstOrDefault();
                    if (!File.Exists(commandline))
                    {
                        commandline = null;
                    }
                });

            // Path.GetExtension(null) returns null, which matches neither branch, so a missing
            // argument falls through quietly.
            string extension = Path.GetExtension(commandline);
            if (String.Equals(extension, ".metaprojs", StringComparison.OrdinalIgnoreCase))
            {
                dataContext.CollectionNode.Load(commandline);
                this.AddToMruList("Projects and Collections", commandline);
            }
            else if (String.Equals(extension, ".metaproj", StringComparison.OrdinalIgnoreCase))
            {
                // Opening a single project builds a temporary, unsaved collection around it.
                LORVIVIO.Project.ViewModel.Definitions.ProjectDefinition definition = null;
                StringComparison comparison = StringComparison.OrdinalIgnoreCase;
                ProjectCollectionNode collectionNode = dataContext.CollectionNode;
                foreach (LORVIVIO.Project.ViewModel.Definitions.ProjectDefinition d in collectionNode.Definition.ProjectDefinitions)
                {
                    if (String.Equals(d.Extension, extension, comparison))
                    {
                        definition = d;
                        break;
                    }
                }

                LORVIVIO.Project.Model.ProjectItem modelItem = collectionNode.Model.AddNewProjectItem("Project", commandline);
                // Throws if no registered project definition has a matching extension, since
                // definition stays null.
                ProjectNode newNode = definition.CreateProjectNode();
                // Parent and model must be set before AddChild and Load so the node resolves its
                // file through the collection.
                newNode.SetParentAndModel(collectionNode, modelItem);
                collectionNode.AddChild(newNode);
                newNode.Load();
                // Marked modified and temporary so the user is asked where to save the wrapping
                // collection when closing.
                collectionNode.IsModified = true;
                collectionNode.Loaded = true;
                collectionNode.IsTemporaryFile = true;
                collectionNode.Name = Path.GetFileNameWithoutExtension(commandline);
                this.AddToMruList("Projects and Collections", commandline, "Project");
            }
        }
        #endregion
    } // MetadataEditor.App {Class}
} // MetadataEditor {Namespace}
