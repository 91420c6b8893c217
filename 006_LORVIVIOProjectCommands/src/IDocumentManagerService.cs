using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides an interface for the services that can manage the documents within a
    /// view site.
    /// </summary>
    public interface IDocumentManagerService
    {
        #region Events
        /// <summary>
        /// Occurs when a project collection is just about to close.
        /// </summary>
        event EventHandler<CollectionClosedEventArgs> CollectionClosing;

        /// <summary>
        /// Occurs when a document is just about to close.
        /// </summary>
        event EventHandler<DocumentClosingEventArgs> DocumentClosing;

        /// <summary>
        /// Occurs when a document has been successfully opened within the view
        /// sites document window.
        /// </summary>
        event EventHandler<DocumentEventArgs> DocumentOpened;
        #endregion
        
        #region Properties
        /// <summary>
        /// Gets the currently active document item.
        /// </summary>
        DocumentItem ActiveDocument { get; }

        /// <summary>
        /// Gets the file backup object that is being watched.
        /// </summary>
        FileBackupManager BackupManager { get; }

        /// <summary>
        /// Gets the file watcher object that is being watched.
        /// </summary>
        FileWatcherManager FileWatcher { get; }

        /// <summary>
        /// Gets the list of currently opened documents.
        /// </summary>
        IEnumerable<DocumentItem> OpenedDocuments { get; }
        #endregion
        
        #region Methods
        /// <summary>
        /// Attempts to get the file backup manager to manage the specified
        /// hierarchy node.
        /// </summary>
        /// <param name="node">
        /// The hierarchy node.
        /// </param>
        /// <returns>
        /// <c>true</c> if the node was successfully attached to the file
        /// backup manager; <c>false</c> otherwise.
        /// </returns>
        bool AttachToBackupManager(HierarchyNode node);

        /// <summary>
        /// Attempts to get the file watcher manager to watch the specified
        /// hierarchy node.
        /// </summary>
        /// <param name="node">
        /// The hierarchy node.
        /// </param>
        /// <returns>
        /// <c>true</c> if the node was successfully attached to the file
        /// watcher; <c>false</c> otherwise.
        /// </returns>
        bool AttachToFileWatcher(HierarchyNode node);

        /// <summary>
        /// Determines whether the specified node can be opened within the view site
        /// document window.
        /// </summary>
        /// <param name="node">
        /// The node.
        /// </param>
        /// <returns>
        /// <c>true</c> if the node can be opened; otherwise, <c>false</c>.
        /// </returns>
        bool CanOpenHierarchyNode(HierarchyNode node);

        /// <summary>
        /// Closes the active document of the current view site, if one is in focus.
        /// </summary>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before closing
        /// if it has been modified.
        /// </param>
        void CloseActiveDocument(bool checkModifications);

        /// <summary>
        /// Closes the specified collection.
        /// </summary>
        /// <param name="collection">
        /// The collection that is be closed.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before closing
        /// if it has been modified.
        /// </param>
        void CloseCollection(ProjectCollectionNode collection, bool checkModifications);

        /// <summary>
        /// Closes the specified document.
        /// </summary>
        /// <param name="document">
        /// The document that is be closed.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before closing.
        /// </param>
        void CloseDocument(DocumentItem document, bool checkModifications);

        /// <summary>
        /// Closes the specified documents.
        /// </summary>
        /// <param name="documents">
        /// The documents that should be closed.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before closing.
        /// </param>
        void CloseDocuments(IList<DocumentItem> documents, bool checkModifications);

        /// <summary>
        /// Closes all the currently opened documents.
        /// </summary>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before closing
        /// if it has been modified.
        /// </param>
        void CloseOpenedDocuments(bool checkModifications);

        /// <summary>
        /// Attempts to find a document item that hosts the specified hierarchy node.
        /// </summary>
        /// <param name="node">
        /// The node whose document is needed.
        /// </param>
        /// <returns>
        /// The document hosting the specified hierarchy node; otherwise, <c>null</c>.
        /// </returns>
        DocumentItem FindDocument(IHierarchyNode node);

        /// <summary>
        /// Fires the document opened event using the specified document item.
        /// </summary>
        /// <param name="item">
        /// The document item that was opened.
        /// </param>
        void FireDocumentOpenedEvent(DocumentItem item);

        /// <summary>
        /// Determines whether the specified document item has been modified.
        /// </summary>
        /// <param name="document">
        /// The document whose modified state needs to be determined.
        /// </param>
        /// <returns>
        /// True if the specified document has been modified; otherwise, false.
        /// </returns>
        bool IsDocumentModified(DocumentItem document);

        /// <summary>
        /// Determines whether the specified project has been modified.
        /// </summary>
        /// <param name="project">
        /// The project whose modified state needs to be determined.
        /// </param>
        /// <returns>
        /// True if the specified project has been modified otherwise, false.
        /// </returns>
        bool IsProjectModified(ProjectNode project);

        /// <summary>
        /// Determines whether the specified project collection has been modified.
        /// </summary>
        /// <param name="collection">
        /// The collection whose modified state needs to be determined.
        /// </param>
        /// <returns>
        /// True if the specified collection has been modified otherwise, false.
        /// </returns>
        bool IsProjectCollectionModified(ProjectCollectionNode collection);

        /// <summary>
        /// Opens the specified hierarchy node within the view site documents, if
        /// it is supported.
        /// </summary>
        /// <param name="node">
        /// The node to open.
        /// </param>
        void OpenHierarchyNode(IHierarchyNode node);

        /// <summary>
        /// Saves the active document in the current view.
        /// </summary>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location
        /// for the document.
        /// </param>
        void SaveActiveDocument(bool forceSaveAs);

        /// <summary>
        /// Exports the document opened as a different filter type.
        /// </summary>
        void SaveActiveDocumentAs();

        /// <summary>
        /// Saves the specified collection.
        /// </summary>
        /// <param name="collection">
        /// The collection to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveCollection(ProjectCollectionNode collection, bool forceSaveAs);

        /// <summary>
        /// Saves the specified document.
        /// </summary>
        /// <param name="document">
        /// The document to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveDocument(DocumentItem document, bool forceSaveAs);

        /// <summary>
        /// Saves the specified documents.
        /// </summary>
        /// <param name="documents">
        /// The documents to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveDocuments(IList<DocumentItem> documents, bool forceSaveAs);

        /// <summary>
        /// Saves the specified item.
        /// </summary>
        /// <param name="item">
        /// The item to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveItem(IHierarchyNode item, bool forceSaveAs);

        /// <summary>
        /// Saves the specified items.
        /// </summary>
        /// <param name="items">
        /// The items to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveItems(IEnumerable<IHierarchyNode> items, bool forceSaveAs);

        /// <summary>
        /// Saves the specified project.
        /// </summary>
        /// <param name="project">
        /// The project to save.
        /// </param>
        /// <param name="forceSaveAs">
        /// A value indicating whether the user should be made to choose a new location.
        /// </param>
        void SaveProject(ProjectNode project, bool forceSaveAs);

        /// <summary>
        /// Sets the file backup manager that the document manager is to mark as the files
        /// as they are being saved.
        /// </summary>
        /// <param name="backupManager">
        /// The file backup manager.
        /// </param>
        void SetBackupManager(FileBackupManager backupManager);

        /// <summary>
        /// Sets the file watcher manager that this document manager is to mark as the
        /// files as they are being saved.
        /// </summary>
        /// <param name="fileWatcher">
        /// The file watcher manager.
        /// </param>
        void SetFileWatcher(FileWatcherManager fileWatcher);

        /// <summary>
        /// Changes the view site that this service is to manage new documents in.
        /// </summary>
        /// <param name="viewSite">
        /// The new view site that this service is to manage.
        /// </param>
        void SetViewSite(ViewSite viewSite);

        /// <summary>
        /// Unloads the specified project.
        /// </summary>
        /// <param name="project">
        /// The project that is to be unloaded.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before unloading
        /// if it has been modified.
        /// </param>
        void UnloadProject(ProjectNode project, bool checkModifications);

        /// <summary>
        /// Unloads the projects specified.
        /// </summary>
        /// <param name="projects">
        /// The projects that are to be unloaded.
        /// </param>
        /// <param name="checkModifications">
        /// A value indicating whether a user should be prompted to save before unloading
        /// if it has been modified.
        /// </param>
        void UnloadProjects(IList<ProjectNode> projects, bool checkModifications);

        /// <summary>
        /// Gets the control that will be attempted to be shown by the view site when
        /// its active document is showing specified the specified content.
        /// </summary>
        /// <param name="content">
        /// The object that the document intends to show.
        /// </param>
        /// <returns>
        /// The control that the view site should try and load.
        /// </returns>
        FrameworkElement GetControlForDocument(Object content);
        #endregion
    } // LORVIVIO.Project.Commands.IDocumentManagerService
} // LORVIVIO.Project.Commands {Namespace}
