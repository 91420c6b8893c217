using System;
using System.Collections.Generic;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Modal dialogs for adding items, projects and folders; results come back through out
    /// parameters.
    /// </summary>
    public interface IProjectAddViewService
    {
        /// <summary>
        /// Shows a modal window that notifies the user that project files are being updated.
        /// </summary>
        IReadOnlyList<string> ShowFileUpdatingProgressWindow(ProjectNode project, List<string> filesToUpdate);

        /// <summary>
        /// Returns the chosen item definition and its full path via out parameters.
        /// </summary>
        void ShowNewItemSelector(ProjectNode project, string initialLocation, string initialName, out ProjectItemDefinition selected, out string fullPath);

        void ShowNewProjectSelector(ProjectCollectionNode collection, string initialLocation, out ProjectDefinition selected, out string fullPath);

        /// <summary>
        /// Takes no start location; also reports addToCurrentCollection.
        /// </summary>
        void ShowNewProjectSelector(ProjectCollectionNode collection, out bool addToCurrentCollection, out ProjectDefinition selected, out string fullPath);

        /// <summary>
        /// Opens a modal window that asks the user to select a folder and extension filter
        /// the brings back the path.
        /// </summary>
        bool ShowAddNewDynamicFolder(LORVIVIO.Editor.ICommonDialogService dlgService, out string path, out string filters, out bool recursive);
    } // IProjectAddViewService {Interface}
} // LORVIVIO.Project.ViewModel {Namespace}
