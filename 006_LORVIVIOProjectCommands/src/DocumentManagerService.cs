namespace LORVIVIO.Project.Commands
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using LORVIVIO.Base.Extensions;
    using LORVIVIO.Editor;
    using LORVIVIO.Editor.Model;
    using LORVIVIO.Editor.Controls.Dock.ViewModel;
    using LORVIVIO.Project.Model;
    using LORVIVIO.Project.ViewModel;
    using ProjectResources = LORVIVIO.Project.Commands.Resources.StringTable;
    using SysPath = System.IO.Path;
    using LORVIVIO.Editor.Controls.Dock;
    using System.Windows;

    /// <summary>
    /// Represents the service that manages opened projects and documents.
    /// </summary>
    public class DocumentManagerService : IDocumentManagerService
    {
        #region Fields
        /// <summary>
        /// The private field used for the <see cref="FileWatcher"/> property.
        /// </summary>
        private FileWatcherManager _fileWatcher;

        /// <summary>
        /// The private field used for the <see cref="BackupManager"/> property.
        /// </summary>
        private FileBackupManager _backupManager;

        /// <summary>
        /// The private field used for the <see cref="ServiceProvider"/> property.
        /// </summary>
        private ICommandServiceProvider _serviceProvider;

        /// <summary>
        /// The private field used for the <see cref="ViewSite"/> property.
        /// </summary>
        private ViewSite _viewSite;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentManagerService"/> class using
        /// the specified service provider.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that provides the services this instance requires.
        /// </param>
        public DocumentManagerService(ICommandServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }
        #endregion

        #region Events
        /// <summary>
        /// A event fired when a collection is about to be closed; providing the collection.
        /// </summary>
        public event EventHandler<CollectionClosedEventArgs> CollectionClosing;

        /// <summary>
        /// A event fired when a document is about to be closed; providing the document.
        /// </summary>
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;

        /// <summary>
        /// A event fired when a document has been opened; providing the document.
        /// </summary>
        public event EventHandler<DocumentEventArgs> DocumentOpened;
        #endregion

        #region Properties
        /// <summary>
        /// Gets the currently active document.
        /// </summary>
        public virtual DocumentItem ActiveDocument
        {
            get { return _viewSite.ActiveDocument; }
        }

        /// <summary>
        /// Gets the backup manager for the the project documents
        /// </summary>
        public FileBackupManager BackupManager
        {
            get { return _backupManager; }
        }

        /// <summary>
        /// Gets the file watcher manager that is in use by this manager
        /// </summary>
        public FileWatcherManager FileWatcher
        {
            get { return _fileWatcher; }
        }

        /// <summary>
        /// Gets the enumerable of documents that are currently opened within the content
        /// browser.
        /// </summary>
        public virtual IEnumerable<DocumentItem> OpenedDocuments
        {
            get { return _viewSite.AllDocuments; }
        }

        /// <summary>
        /// Gets the dialog service to show common dialogs for the window the current document is
        /// within.
        /// </summary>
        protected ICommonDialogService DialogService
        {
            get { return _serviceProvider.GetService<ICommonDialogService>(); }
        }

        /// <summary>
        /// Gets the service that grants access to common message boxes for the window the
        /// current document is within.
        /// </summary>
        protected IMessageBoxService MessageService
        {
            get { return _serviceProvider.GetService<IMessageBoxService>(); }
        }

        /// <summary>
        /// Gets the service provider this manager retrieves services from. This is passed into
        /// the constructor so can't be null.
        /// </summary>
        protected ICommandServiceProvider ServiceProvider
        {
            get { return _serviceProvider; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Attaches the specified hierarchy node to the backup management system.
        /// </summary>
        /// <param name="node">
        /// The hierarchy node to attach.
        /// </param>
        /// <returns>
        /// True if the hierarchy node was successfully attached to the backup manager; otherwise,
        /// false.
        /// </returns>
        public virtual bool AttachToBackupManager(HierarchyNode node)
        {
            return false;
        }

        /// <summary>
        /// Attaches the specified hierarchy node to the file watcher.
        /// </summary>
        /// <param name="node">
        /// The hierarchy node to attach.
        /// </param>
        /// <returns>
        /// True if the hierarchy node was successfully attached to the file watcher; otherwise,
        /// false.
        /// </returns>
        public virtual bool AttachToFileWatcher(HierarchyNode node)
        {
            return false;
        }

        /// <summary>
        /// Determines whether the specified hierarchy node can be opened as a document within
        /// this application.
        /// </summary>
        /// <param name="node">
        /// The node to check.
        /// </param>
        /// <returns>
        /// True if the specified hierarchy node can be opened as a document within this
        /// application; otherwise, false.
        /// </returns>
        public virtual bool CanOpenHierarchyNode(HierarchyNode node)
        {
            return false;
        }

        /// <summary>
        /// Closes the currently active document.
        /// </summary>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        public virtual void CloseActiveDocument(bool checkModifications)
        {
            CloseDocument(this.ActiveDocument, checkModifications);
        }

        /// <summary>
        /// Closes the specified collection.
        /// </summary>
        /// <param name="collection">
        /// The collection that is going to be closed.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        /// <exception cref="OperationCanceledException">
        /// When the user cancels the save process.
        /// </exception>
        public virtual void CloseCollection(ProjectCollectionNode collection, bool checkModifications)
        {
            // Prompting happens before the closing event so that a cancel leaves the collection
            // and its documents open.
            if (checkModifications && !CheckModifications(collection))
            {
                throw new OperationCanceledException();
            }

            EventHandler<CollectionClosedEventArgs> handler = this.CollectionClosing;
            if (handler != null)
            {
                handler(
                    this,
                    new CollectionClosedEventArgs(collection, collection.FullPath));
            }

            // Every opened document is closed without a second prompt because the check above
            // already covered them.
            CloseOpenedDocuments(false);
            collection.Unload();
        }

        /// <summary>
        /// Closes the specified document.
        /// </summary>
        /// <param name="document">
        /// The document that is going to be closed.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        /// <exception cref="OperationCanceledException">
        /// When the user cancels the save process.
        /// </exception>
        public virtual void CloseDocument(DocumentItem document, bool checkModifications)
        {
            if (checkModifications && !CheckModifications(document))
            {
                throw new OperationCanceledException();
            }

            EventHandler<DocumentClosingEventArgs> handler = this.DocumentClosing;
            if (handler != null)
            {
                handler(
                    this,
                    new DocumentClosingEventArgs(document));
            }

            // The view site is notified before the document leaves its pane; a document with no
            // parent pane stops here and keeps its file watcher and backup registrations.
            _viewSite.HandleDocumentClosing(document);
            DockingPane parent = document.ParentPane;
            if (parent == null)
            {
                return;
            }

            parent.RemoveItem(document);

            // When we are closing a generic project document we don't want to stop watching the
            // file as this is handled by the generic file documents
            ProjectDocumentItem projectDocument = document as ProjectDocumentItem;
            if (projectDocument != null)
            {
                // Documents backed by a project node keep the project file watched; UnloadProject
                // unregisters it.
                ProjectNode node = projectDocument.FileNode as ProjectNode;
                if (node != null)
                {
                    return;
                }
            }

            // Standalone documents stop being watched and backed up once removed from their pane.
            _fileWatcher.UnregisterFile(document.FullPath);
            _backupManager.UnregisterFile(document);
        }

        /// <summary>
        /// Closes the specified documents.
        /// </summary>
        /// <param name="documents">
        /// The documents to close.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        /// <exception cref="OperationCanceledException">
        /// When the user cancels the save process.
        /// </exception>
        public virtual void CloseDocuments(IList<DocumentItem> documents, bool checkModifications)
        {
            if (checkModifications && !CheckModifications(documents))
            {
                throw new OperationCanceledException();
            }

            // Each document is closed without prompting, since any prompt was shown once for the
            // whole list.
            foreach (DocumentItem document in documents)
            {
                CloseDocument(document, false);
            }
        }

        /// <summary>
        /// Closes all opened documents.
        /// </summary>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        public virtual void CloseOpenedDocuments(bool checkModifications)
        {
            // A copy is taken because closing removes documents from the live view-site
            // enumeration.
            CloseDocuments(OpenedDocuments.ToList(), checkModifications);
        }

        /// <summary>
        /// Finds a document that is already opened representing the specified hierarchy node.
        /// </summary>
        /// <param name="node">
        /// The node for the document to find.
        /// </param>
        /// <returns>
        /// The document that is currently opened for the specified hierarchy node;
        /// or null if no such document exists.
        /// </returns>
        public virtual DocumentItem FindDocument(IHierarchyNode node)
        {
            return null;
        }

        /// <summary>
        /// Fires the document opened event with the specified document.
        /// </summary>
        /// <param name="item">
        /// The document that has been opened.
        /// </param>
        public void FireDocumentOpenedEvent(DocumentItem item)
        {
            EventHandler<DocumentEventArgs> handler = this.DocumentOpened;
            if (handler != null)
            {
                handler(
                    this,
                    new DocumentEventArgs(item));
            }
        }

        /// <summary>
        /// Determines whether the specified document has unsaved changes.
        /// </summary>
        /// <param name="document">
        /// The document to check.
        /// </param>
        /// <returns>
        /// True if the specified document has unsaved changes; otherwise, false.
        /// </returns>
        public virtual bool IsDocumentModified(DocumentItem document)
        {
            return document.IsModified;
        }

        /// <summary>
        /// Determines whether the specified project has unsaved changes.
        /// </summary>
        /// <param name="project">
        /// The project to check.
        /// </param>
        /// <returns>
        /// True if the specified project has unsaved changes; otherwise, false.
        /// </returns>
        public virtual bool IsProjectModified(ProjectNode project)
        {
            return project.IsModified;
        }

        /// <summary>
        /// Determines whether the specified project collection has unsaved changes.
        /// </summary>
        /// <param name="collection">
        /// The collection to check.
        /// </param>
        /// <returns>
        /// True if the specified collection has unsaved changes; otherwise, false.
        /// </returns>
        public virtual bool IsProjectCollectionModified(ProjectCollectionNode collection)
        {
            return collection.IsModified;
        }

        /// <summary>
        /// Opens the specified hierarchy node in this management application.
        /// </summary>
        /// <param name="node">
        /// The node to open.
        /// </param>
        public virtual void OpenHierarchyNode(IHierarchyNode node)
        {
        }

        /// <summary>
        /// Saves the current item.
        /// </summary>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog.
        /// </param>
        public virtual void SaveActiveDocument(bool forceSaveAs)
        {
            // The active document is wrapped in a one-item list so it goes through the same path
            // as multi-document saves.
            SaveDocuments(new List<DocumentItem>() { ActiveDocument }, forceSaveAs);
        }

        /// <summary>
        /// Saves the currently active document using a save dialog to select location.
        /// </summary>
        public virtual void SaveActiveDocumentAs()
        {
            SaveActiveDocument(true);
        }

        /// <summary>
        /// Saves the specified project collection.
        /// </summary>
        /// <param name="collection">
        /// The specified project collection.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog. This
        /// flag will override the <see cref="ProjectCollectionNode.IsTemporaryFile"/> property
        /// forcing all saves to be 'save as's.
        /// </param>
        public virtual void SaveCollection(ProjectCollectionNode collection, bool forceSaveAs)
        {
            if (collection == null || !collection.CanBeSaved)
            {
                return;
            }

            IMessageBoxService messageService = MessageService;
            ICommonDialogService dialogService = DialogService;
            if (messageService == null || dialogService == null)
            {
                return;
            }

            string path = collection.FullPath;
            // The suspension covers the original path only; when Save As picks a new path, writes
            // to it are not suspended by this token.
            using (DisposableObject toggle = _fileWatcher.SuspendChangeEvent(path))
            {
                if (collection.IsTemporaryFile || forceSaveAs)
                {
                    string filter = collection.Definition.Filter;
                    string filename = collection.Name;
                    if (!dialogService.ShowSaveFile(null, filename, filter, 0, out path))
                    {
                        throw new OperationCanceledException();
                    }
                }

                if (String.IsNullOrWhiteSpace(path))
                {
                    messageService.ShowStandardErrorBox(
                        ProjectResources.PathCreationFailedMsg,
                        ProjectResources.PathCreationFailedCaption);

                    return;
                }

                // The collection takes its new path and loses its temporary state before any file
                // is written; an exit before every file is written restores both.
                string oldPath = collection.FullPath;
                bool wasTemporary = collection.IsTemporaryFile;
                collection.IsTemporaryFile = false;
                collection.FullPath = path;

                // One file is written per MetadataLevel that has an extension, each named by
                // appending that extension to the base path; levels without an extension are
                // skipped.
                foreach (MetadataLevel type in Enum.GetValues(typeof(MetadataLevel)))
                {
                    string extension = MetadataLevelUtil.GetExtensionAttribute(type);
                    if (extension != null)
                    {
                        string savePath = path + extension;

                        bool readOnly = false;
                        // Returning false marks the collection read-only and stops the save with
                        // the modified flag still set; a true readOnly out value means the user
                        // chose not to overwrite, which cancels the whole operation.
                        if (!dialogService.HandleSavingOfReadOnlyFile(ref savePath, ref readOnly))
                        {
                            collection.IsReadOnly = true;
                            collection.FullPath = oldPath;
                            collection.IsTemporaryFile = wasTemporary;
                            return;
                        }

                        collection.IsReadOnly = false;
                        if (readOnly)
                        {
                            collection.FullPath = oldPath;
                            collection.IsTemporaryFile = wasTemporary;
                            throw new OperationCanceledException();
                        }

                        // The content is serialized to memory first and the file is only created
                        // after Save succeeds, so a failed serialization never truncates an
                        // existing file.
                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (collection.Save(stream, type))
                            {
                                using (FileStream file = new FileStream(savePath, FileMode.Create, FileAccess.Write))
                                {
                                    stream.WriteTo(file);
                                    file.Close();
                                }

                                stream.Close();
                            }
                            else
                            {
                                string filename = SysPath.GetFileName(savePath);
                                messageService.ShowStandardErrorBox(
                                    ProjectResources.SaveFailedMsg.FormatInvariant(filename),
                                    ProjectResources.SaveFailedCaption);

                                // A failure on one level stops the remaining levels, leaving any
                                // earlier level files already written and the collection still
                                // modified.
                                collection.FullPath = oldPath;
                                collection.IsTemporaryFile = wasTemporary;
                                return;
                            }
                        }
                    }
                }

                // Reached only when every level was written, so the modified flag is cleared only
                // on a full save.
                collection.IsModified = false;
            }
        }

        /// <summary>
        /// Saves the specified document.
        /// </summary>
        /// <param name="document">
        /// The document to save.
        ///  </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog.
        /// </param>
        public virtual void SaveDocument(DocumentItem document, bool forceSaveAs)
        {
            // Documents that do not implement ISaveableDocument are silently skipped.
            ISaveableDocument saveable = document as ISaveableDocument;
            if (saveable == null)
            {
                return;
            }

            if (document == null || !document.CanSave)
            {
                return;
            }

            String path = saveable.FullPath;

            ProjectDocumentItem projectItem = document as ProjectDocumentItem;
            // A project document showing editable project properties is saved by applying those
            // properties and saving the owning project instead of writing the document's own
            // content.
            if (projectItem != null)
            {
                ProjectNode project = projectItem.FileNode as ProjectNode;
                if (project != null)
                {
                    IProjectPropertyContent content = projectItem.Content as IProjectPropertyContent;
                    if (content != null)
                    {
                        // Suspending here keeps the document's own path quiet while the project
                        // file is rewritten by SaveProject below.
                        using (DisposableObject toggle = _fileWatcher.SuspendChangeEvent(path))
                        {
                            content.ApplyProperties();
                            SaveProject(project, forceSaveAs);
                            if (saveable != null)
                            {
                                // The document follows the project's path so that a Save As on the
                                // project is reflected in the document tab.
                                saveable.FullPath = project.FullPath;
                                UndoEngine engine = saveable.UndoEngine;
                                if (engine != null)
                                {
                                    // Recording the clean state lets the undo engine report the
                                    // document as unmodified until the next edit.
                                    engine.PushCleanDirtyState();
                                }
                            }
                        }

                        return;
                    }
                }
            }

            IMessageBoxService messageService = MessageService;
            ICommonDialogService dialogService = DialogService;
            if (messageService == null || dialogService == null)
            {
                return;
            }

            using (DisposableObject toggle = _fileWatcher.SuspendChangeEvent(path))
            {
                if (saveable.IsTemporaryFile || forceSaveAs)
                {
                    // Save As replaces path with the user's choice; cancelling the dialog throws
                    // so callers such as close operations abort.
                    if (!dialogService.ShowSaveFile(null, saveable.Filename, out path))
                    {
                        throw new OperationCanceledException();
                    }
                }

                if (String.IsNullOrWhiteSpace(path))
                {
                    messageService.ShowStandardErrorBox(
                        ProjectResources.PathCreationFailedMsg,
                        ProjectResources.PathCreationFailedCaption);

                    return;
                }

                bool readOnly = false;
                // The read-only handler may change the path; a false result flags the document
                // read-only and abandons the save without touching the file.
                if (!dialogService.HandleSavingOfReadOnlyFile(ref path, ref readOnly))
                {
                    saveable.IsReadOnly = true;
                    return;
                }

                saveable.IsReadOnly = false;
                if (readOnly)
                {
                    throw new OperationCanceledException();
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    if (saveable.Save(stream))
                    {
                        using (FileStream file = new FileStream(path, FileMode.Create, FileAccess.Write))
                        {
                            stream.WriteTo(file);
                            file.Close();
                        }

                        stream.Close();

                        // The document adopts the written path only after a successful write, so a
                        // failed Save As keeps its previous location.
                        saveable.FullPath = path;
                        UndoEngine engine = saveable.UndoEngine;
                        if (engine != null)
                        {
                            engine.PushCleanDirtyState();
                        }
                        // The saved event is raised last, after path and undo state are updated,
                        // so handlers see the final state.
                        saveable.RaiseSavedEvent();
                    }
                    else
                    {
                        string filename = SysPath.GetFileName(path);
                        messageService.ShowStandardErrorBox(
                            ProjectResources.SaveFailedMsg.FormatInvariant(filename),
                            ProjectResources.SaveFailedCaption);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the specified documents.
        /// </summary>
        /// <param name="documents">
        /// The documents to save.
        ///  </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog.
        /// </param>
        public virtual void SaveDocuments(IList<DocumentItem> documents, bool forceSaveAs)
        {
            // An OperationCanceledException from one document stops the loop, leaving later
            // documents unsaved.
            foreach (DocumentItem document in documents)
            {
                SaveDocument(document, forceSaveAs);
            }
        }

        /// <summary>
        /// Saves the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to save.
        ///  </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog. This
        /// will only affect item that provide iSaveable functionality and if the item provides
        /// system files for each node.
        /// </param>
        public virtual void SaveItem(IHierarchyNode item, bool forceSaveAs)
        {
            // These checks are independent, so an item matching more than one type is saved once
            // for each match.
            DocumentItem document = item as DocumentItem;
            if (document != null)
            {
                SaveDocuments(new List<DocumentItem>() { document }, forceSaveAs);
            }

            ProjectNode project = item as ProjectNode;
            if (project != null)
            {
                SaveProject(project, forceSaveAs);
            }

            ProjectCollectionNode collection = item as ProjectCollectionNode;
            if (collection != null)
            {
                SaveCollection(collection, forceSaveAs);
            }
        }

        /// <summary>
        /// Saves the specified items.
        /// </summary>
        /// <param name="items">
        /// The items to save.
        ///  </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog. This
        /// will only affect item that provide iSaveable functionality and if the item provides
        /// system files for each node.
        /// </param>
        public virtual void SaveItems(IEnumerable<IHierarchyNode> items, bool forceSaveAs)
        {
            foreach (IHierarchyNode item in items)
            {
                SaveItem(item, forceSaveAs);
            }
        }

        /// <summary>
        /// Saves the specified project.
        /// </summary>
        /// <param name="project">
        /// The specified project.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be prompted for a save file dialog. This
        /// flag will override the <see cref="ProjectNode.IsTemporaryFile"/> property forcing all
        /// saves to be 'save as's.
        /// </param>
        public virtual void SaveProject(ProjectNode project, bool forceSaveAs)
        {
            if (project == null || !project.CanBeSaved)
            {
                return;
            }

            IMessageBoxService messageService = MessageService;
            ICommonDialogService dialogService = DialogService;
            if (messageService == null || dialogService == null)
            {
                return;
            }

            string path = project.FullPath;
            // Change events are suspended on the path held before any Save As prompt, so the
            // editor does not react to its own writes; disposal at the end of the block resumes
            // them.
            using (DisposableObject toggle = _fileWatcher.SuspendChangeEvent(path))
            {
                if (project.IsTemporaryFile || forceSaveAs)
                {
                    string filter = project.Definition.Filter;
                    if (!dialogService.ShowSaveFile(null, project.Filename, filter, 0, out path))
                    {
                        throw new OperationCanceledException();
                    }
                }

                if (String.IsNullOrWhiteSpace(path))
                {
                    messageService.ShowStandardErrorBox(
                        ProjectResources.PathCreationFailedMsg,
                        ProjectResources.PathCreationFailedCaption);

                    return;
                }

                // The path is taken before writing, so that relative includes are rebased onto a
                // new directory before they are saved; an exit before every file is written
                // restores the old path.
                string oldPath = project.FullPath;
                project.FullPath = path;
                foreach (MetadataLevel type in Enum.GetValues(typeof(MetadataLevel)))
                {
                    string extension = MetadataLevelUtil.GetExtensionAttribute(type);
                    if (extension != null)
                    {
                        string savePath = path + extension;

                        bool readOnly = false;
                        if (!dialogService.HandleSavingOfReadOnlyFile(ref savePath, ref readOnly))
                        {
                            project.IsReadOnly = true;
                            project.FullPath = oldPath;
                            return;
                        }

                        project.IsReadOnly = false;
                        if (readOnly)
                        {
                            project.FullPath = oldPath;
                            throw new OperationCanceledException();
                        }

                        using (MemoryStream stream = new MemoryStream())
                        {
                            if (project.Save(stream, type))
                            {
                                using (FileStream file = new FileStream(savePath, FileMode.Create, FileAccess.Write))
                                {
                                    stream.WriteTo(file);
                                    file.Close();
                                }

                                stream.Close();
                            }
                            else
                            {
                                string filename = SysPath.GetFileName(savePath);
                                messageService.ShowStandardErrorBox(
                                    ProjectResources.SaveFailedMsg.FormatInvariant(filename),
                                    ProjectResources.SaveFailedCaption);

                                project.FullPath = oldPath;
                                return;
                            }
                        }
                    }
                }

                // The modified flag is cleared only after every level file was written.
                project.IsModified = false;
            }
        }

        /// <summary>
        /// Sets the backup manager for this document manager.
        /// </summary>
        /// <param name="backupManager">
        /// The backup manager to use from now on.
        /// </param>
        public virtual void SetBackupManager(FileBackupManager backupManager)
        {
            // The backup manager can be set once; a second call throws even when passing the same
            // instance.
            if (_backupManager != null)
            {
                throw new NotSupportedException("Cannot reset the backup manager for this manager");
            }

            _backupManager = backupManager;
        }

        /// <summary>
        /// Sets file watcher for this document manager.
        /// </summary>
        /// <param name="fileWatcher">
        /// The file watcher to use from now on.
        /// </param>
        public virtual void SetFileWatcher(FileWatcherManager fileWatcher)
        {
            // The file watcher can be set once, and must be set before any save or close that uses
            // it.
            if (_fileWatcher != null)
            {
                throw new NotSupportedException("Cannot reset the file watcher for this manager");
            }

            _fileWatcher = fileWatcher;
        }

        /// <summary>
        /// Sets the dock view site that is in use by this manager
        /// </summary>
        /// <param name="viewSite">
        /// The view site to store a pointer to.
        /// </param>
        public virtual void SetViewSite(ViewSite viewSite)
        {
            // The view site can be set once, and must be set before ActiveDocument or
            // OpenedDocuments are read.
            if (_viewSite != null)
            {
                throw new NotSupportedException("Cannot reset the view site for this manager");
            }

            _viewSite = viewSite;
        }

        /// <summary>
        /// Unloads the specified project.
        /// </summary>
        /// <param name="project">
        /// The project that is going to be unloaded.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        /// <exception cref="OperationCanceledException">
        /// When the user cancels the save process.
        /// </exception>
        public virtual void UnloadProject(ProjectNode project, bool checkModifications)
        {
            List<DocumentItem> documentsToClose = new List<DocumentItem>();
            // Documents are matched to the project by reference to their owning project, not by
            // path.
            foreach (DocumentItem document in this.OpenedDocuments)
            {
                ProjectDocumentItem projectItem = document as ProjectDocumentItem;
                if (projectItem != null && projectItem.FileNode != null)
                {
                    ProjectNode owningProject = projectItem.FileNode.ParentProject;
                    if (Object.ReferenceEquals(project, owningProject))
                    {
                        documentsToClose.Add(document);
                    }
                }
            }

            if (checkModifications && !CheckModifications(project, documentsToClose))
            {
                throw new OperationCanceledException();
            }

            // Documents close before the project file is unregistered and the project unloaded, so
            // nothing still open refers to an unloaded project.
            CloseDocuments(documentsToClose, false);
            _fileWatcher.UnregisterFile(project.FullPath);
            project.Unload();
        }

        /// <summary>
        /// Unloads the specified projects.
        /// </summary>
        /// <param name="projects">
        /// The projects that are going to be unloaded.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether the user should or should not be prompted asking if they
        /// wish to save modifications.
        /// </param>
        /// <exception cref="OperationCanceledException">
        /// When the user cancels the save process.
        /// </exception>
        public virtual void UnloadProjects(IList<ProjectNode> projects, bool checkModifications)
        {
            List<DocumentItem> documentsToClose = new List<DocumentItem>();
            // Documents are gathered across all projects so a single dialog covers everything
            // being unloaded.
            foreach (ProjectNode project in projects)
            {
                foreach (DocumentItem document in this.OpenedDocuments)
                {
                    ProjectDocumentItem projectItem = document as ProjectDocumentItem;
                    if (projectItem != null && projectItem.FileNode != null)
                    {
                        ProjectNode owningProject = projectItem.FileNode.ParentProject;
                        if (Object.ReferenceEquals(project, owningProject))
                        {
                            documentsToClose.Add(document);
                        }
                    }
                }
            }

            if (checkModifications && !CheckModifications(projects, documentsToClose))
            {
                throw new OperationCanceledException();
            }

            foreach (ProjectNode project in projects)
            {
                // Each project is unloaded without a second prompt, which re-collects its
                // documents from the currently opened set.
                UnloadProject(project, false);
            }
        }

        /// <summary>
        /// Checks to see if the specified document has been modified and if it is asks the user
        /// whether the user would like to save modifications.
        /// </summary>
        /// <param name="document">
        /// The document to check.
        /// </param>
        /// <returns>
        /// True if the user didn't select cancel from the dialog.
        /// </returns>
        private bool CheckModifications(DocumentItem document)
        {
            List<CloseModifiedItemViewModel> modifiedItems = new List<CloseModifiedItemViewModel>();
            if (this.IsDocumentModified(document))
            {
                string path = document.FriendlySavePath;
                modifiedItems.Add(new CloseModifiedItemViewModel(path, true, document));
            }

            if (modifiedItems.Count == 0)
            {
                return true;
            }

            RsCloseModifiedWindow window = new RsCloseModifiedWindow();
            window.CloseModifiedItems = modifiedItems;

            // Anything other than an explicit true, including closing the window, counts as
            // cancel.
            bool? result = window.ShowDialog();
            if (result != true)
            {
                return false;
            }

            // Only items the user ticked in the dialog are saved; unticked ones are closed with
            // changes discarded.
            if (window.MarkForSave(document))
            {
                this.SaveDocuments(new List<DocumentItem>() { document }, false);
            }

            return true;
        }

        /// <summary>
        /// Checks to see if any of the specified documents within this collection have been
        /// modified and if any have the user should be asked whether they would like to save
        /// modifications.
        /// </summary>
        /// <param name="documents">
        /// The documents to check.
        /// </param>
        /// <returns>
        /// True if the user didn't select cancel from the dialog.
        /// </returns>
        private bool CheckModifications(IList<DocumentItem> documents)
        {
            List<CloseModifiedItemViewModel> modifiedItems = new List<CloseModifiedItemViewModel>();
            foreach (DocumentItem document in documents)
            {
                if (this.IsDocumentModified(document))
                {
                    string path = document.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, document));
                }
            }

            if (modifiedItems.Count == 0)
            {
                return true;
            }

            RsCloseModifiedWindow window = new RsCloseModifiedWindow();
            window.CloseModifiedItems = modifiedItems;

            bool? result = window.ShowDialog();
            if (result != true)
            {
                return false;
            }

            List<DocumentItem> documentsToSave = new List<DocumentItem>();
            foreach (DocumentItem item in documents)
            {
                if (window.MarkForSave(item))
                {
                    documentsToSave.Add(item);
                }
            }
            this.SaveDocuments(documentsToSave, false);
            return true;
        }

        /// <summary>
        /// Checks to see if the specified project has been modified and if it is or any of the
        /// supplied documents within this project have been modified then the user should be asked
        /// whether they would like to save modifications.
        /// </summary>
        /// <param name="project">
        /// The project to check.
        /// </param>
        /// <param name="documents">
        /// The documents to check.
        /// </param>
        private bool CheckModifications(ProjectNode project, IList<DocumentItem> documents)
        {
            List<CloseModifiedItemViewModel> modifiedItems = new List<CloseModifiedItemViewModel>();
            if (this.IsProjectModified(project))
            {
                string path = project.FriendlySavePath;
                modifiedItems.Add(new CloseModifiedItemViewModel(path, true, project));
            }

            foreach (DocumentItem document in documents)
            {
                if (this.IsDocumentModified(document))
                {
                    string path = document.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, document));
                }
            }

            if (modifiedItems.Count == 0)
            {
                return true;
            }

            RsCloseModifiedWindow window = new RsCloseModifiedWindow();
            window.CloseModifiedItems = modifiedItems;

            bool? result = window.ShowDialog();
            if (result != true)
            {
                return false;
            }

            List<DocumentItem> documentsToSave = new List<DocumentItem>();
            foreach (DocumentItem document in documents)
            {
                if (window.MarkForSave(document))
                {
                    documentsToSave.Add(document);
                }
            }
            // Documents are saved before their project so project-property documents can apply
            // their values first.
            this.SaveDocuments(documentsToSave, false);
            if (window.MarkForSave(project))
            {
                this.SaveProject(project, false);
            }

            return true;
        }

        /// <summary>
        /// Checks to see if any of the specified projects have been modified and if any or any of
        /// the supplied documents within this projects have been modified then the user should be
        /// asked whether they would like to save modifications.
        /// </summary>
        /// <param name="projects">
        /// The projects to check.
        /// </param>
        /// <param name="documents">
        /// The documents to check.
        /// </param>
        private bool CheckModifications(IList<ProjectNode> projects, IList<DocumentItem> documents)
        {
            List<CloseModifiedItemViewModel> modifiedItems = new List<CloseModifiedItemViewModel>();
            foreach (ProjectNode project in projects)
            {
                if (this.IsProjectModified(project))
                {
                    string path = project.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, project));
                }
            }

            foreach (DocumentItem document in documents)
            {
                if (this.IsDocumentModified(document))
                {
                    string path = document.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, document));
                }
            }

            if (modifiedItems.Count == 0)
            {
                return true;
            }

            RsCloseModifiedWindow window = new RsCloseModifiedWindow();
            window.CloseModifiedItems = modifiedItems;

            bool? result = window.ShowDialog();
            if (result != true)
            {
                return false;
            }

            List<DocumentItem> documentsToSave = new List<DocumentItem>();
            foreach (DocumentItem document in documents)
            {
                if (window.MarkForSave(document))
                {
                    documentsToSave.Add(document);
                }
            }
            this.SaveDocuments(documentsToSave, false);

            foreach (ProjectNode project in projects)
            {
                if (window.MarkForSave(project))
                {
                    this.SaveProject(project, false);
                }
            }

            return true;
        }

        /// <summary>
        /// Checks to see if the specified collection has been modified and if it is or any of the
        /// supplied documents within this collection have been modified then the user should be
        /// asked whether they would like to save modifications.
        /// </summary>
        /// <param name="collection">
        /// The collection to check.
        /// </param>
        private bool CheckModifications(ProjectCollectionNode collection)
        {
            List<CloseModifiedItemViewModel> modifiedItems = new List<CloseModifiedItemViewModel>();
            // The collection prompt covers every opened document, not just those belonging to the
            // collection's projects.
            foreach (DocumentItem document in OpenedDocuments)
            {
                if (this.IsDocumentModified(document))
                {
                    string path = document.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, document));
                }
            }

            foreach (ProjectNode project in collection.GetProjects())
            {
                if (this.IsProjectModified(project))
                {
                    string path = project.FriendlySavePath;
                    modifiedItems.Add(new CloseModifiedItemViewModel(path, true, project));
                }
            }

            if (this.IsProjectCollectionModified(collection))
            {
                string path = collection.FriendlySavePath;
                modifiedItems.Add(new CloseModifiedItemViewModel(path, true, collection));
            }

            if (modifiedItems.Count == 0)
            {
                return true;
            }

            RsCloseModifiedWindow window = new RsCloseModifiedWindow();
            window.CloseModifiedItems = modifiedItems;

            bool? result = window.ShowDialog();
            if (result != true)
            {
                return false;
            }

            List<DocumentItem> documentsToSave = new List<DocumentItem>();
            foreach (DocumentItem document in OpenedDocuments)
            {
                if (window.MarkForSave(document))
                {
                    documentsToSave.Add(document);
                }
            }
            // Saves run in order documents, then projects, then the collection itself, so
            // containers are written after their contents.
            this.SaveDocuments(documentsToSave, false);

            foreach (ProjectNode project in collection.GetProjects())
            {
                if (window.MarkForSave(project))
                {
                    this.SaveProject(project, false);
                }
            }

            if (window.MarkForSave(collection))
            {
                // A cancelled Save As here throws out of the check rather than returning false.
                this.SaveCollection(collection, false);
            }
            
            return true;
        }

        /// <summary>
        /// When implemented in a derived class, gets a control that will be used as the content
        /// of the document being opened.
        /// </summary>
        /// <param name="content">
        /// The content of the document being opened.
        /// </param>
        /// <returns>
        /// A new control.
        /// </returns>
        public virtual FrameworkElement GetControlForDocument(Object content)
        {
            return null;
        }
        #endregion
    } // LORVIVIO.Project.Commands.DocumentManagerService {Class}
} // LORVIVIO.Project.Commands {Namespace}
