namespace LORVIVIO.Project.View
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using LORVIVIO.Editor;
    using LORVIVIO.Editor.Controls;
    using LORVIVIO.Project.View.Dialogs;
    using LORVIVIO.Project.ViewModel;
    using LORVIVIO.Project.ViewModel.Definitions;

    /// <summary>
    /// Defines a view service for the various project addition dialogs.
    /// </summary>
    public class ProjectAddViewService : IProjectAddViewService
    {
        #region IProjectAddViewService Implementation

        public virtual IReadOnlyList<string> ShowFileUpdatingProgressWindow(ProjectNode project, List<string> filesToUpdate)
        {
            // Blocks until the window closes; the returned list is whatever the window reports as
            // updated, which may be fewer files than requested.
            UpdateProgressWindow view = new UpdateProgressWindow(project, filesToUpdate);
            view.Owner = Application.Current.MainWindow;
            view.ShowDialog();
            return view.FilesUpdated;
        }

        /// <summary>
        /// Shows the new item selector window.
        /// </summary>
        /// <param name="project">
        /// The project the new item will be add to.
        /// </param>
        /// <param name="selected">
        /// The project definition that represents the selected new item to create.
        /// </param>
        /// <param name="fullPath">
        /// The full absolute path to where to create the new file.
        /// </param>
        public virtual void ShowNewItemSelector(
            ProjectNode project,
            string initialLocation,
            string initialName,
            out ProjectItemDefinition selected,
            out string fullPath)
        {
            ItemAddSelectorWindow view = new ItemAddSelectorWindow();
            view.Owner = Application.Current.MainWindow;
            view.SetDefinition(project);
            view.LocationValueTextBox.Text = initialLocation;
            // A null name leaves the text box at its default; the location is always overwritten,
            // even with null.
            if (initialName != null)
            {
                view.NameValueTextBox.Text = initialName;
            }

            bool? result = view.ShowDialog();
            // ShowDialog returns null or false when the window is closed without confirming; both
            // are treated as a cancel and both outputs are null.
            if (result == false || result == null)
            {
                selected = null;
                fullPath = null;
                return;
            }

            // A confirmed dialog with no template selected, or a selection of another type, also
            // yields null outputs, so callers must test selected for null.
            selected = view.TemplateListBox.SelectedItem as ProjectItemDefinition;
            if (selected == null)
            {
                fullPath = null;
                return;
            }

            string name = view.NameValueTextBox.Text;
            // Unlike the new-project dialog, this path is combined but not passed through
            // GetFullPath, so a relative location stays relative.
            if (!name.EndsWith(selected.Extension))
            {
                name += selected.Extension;
            }

            fullPath = Path.Combine(view.LocationValueTextBox.Text, name);
        }

        /// <summary>
        /// Shows the new project selector window.
        /// </summary>
        /// <param name="collection">
        /// The collection to add the project to.
        /// </param>
        /// <param name="selected">
        /// The project definition that represents the selected new project to create.
        /// </param>
        /// <param name="fullPath">
        /// The full absolute path to where to create the new file.
        /// </param>
        public virtual void ShowNewProjectSelector(
            ProjectCollectionNode collection,
            string initialLocation,
            out ProjectDefinition selected,
            out string fullPath)
        {
            ProjectAddSelectorWindow view = new ProjectAddSelectorWindow();
            view.Owner = Application.Current.MainWindow;
            view.SetDefinition(collection);
            view.LocationValueTextBox.Text = initialLocation;
            // Hides the collection choice because this overload has no addToCurrentCollection
            // output to report it.
            view.MakeCollectionOptionsInvisible();

            bool? result = view.ShowDialog();
            if (result == false || result == null)
            {
                selected = null;
                fullPath = null;
                return;
            }

            selected = view.TemplateListBox.SelectedItem as ProjectDefinition;
            if (selected == null)
            {
                fullPath = null;
                return;
            }

            string name = view.NameValueTextBox.Text;
            if (!name.EndsWith(selected.Extension))
            {
                name += selected.Extension;
            }

            fullPath = Path.Combine(view.LocationValueTextBox.Text, name);
        }
        #endregion

        #region IProjectAddViewService Implementation
        /// <summary>
        /// Shows the new project selector window.
        /// </summary>
        /// <param name="collection">
        /// The selected collection.
        /// </param>
        /// <param name="addToCurrentCollection">
        /// A value indicating whether the new project should be added to the collection or be a stand-alone project.
        /// </param>
        /// <param name="selected">
        /// The project definition that represents the selected new project to create.
        /// </param>
        /// <param name="fullPath">
        /// The full absolute path to where to create the new file.
        /// </param>
        public virtual void ShowNewProjectSelector(
            ProjectCollectionNode collection,
            out bool addToCurrentCollection,
            out ProjectDefinition selected,
            out string fullPath)
        {
            ProjectAddSelectorWindow view = new ProjectAddSelectorWindow();
            // The handler runs while the dialog is still open, so setting Cancel keeps the window
            // up and lets the user pick another name instead of overwriting an existing project
            // file.
            view.ConfirmAdd += this.OnConfirmAddForNewProject;
            view.Owner = Application.Current.MainWindow;
            view.SetDefinition(collection);
            view.Title = "New Project";
            if (collection.Loaded && !String.IsNullOrWhiteSpace(collection.FullPath))
            {
                view.LocationValueTextBox.Text = Path.GetDirectoryName(collection.FullPath);
            }

            // Adding to the current collection is only offered when one is loaded; index 1 is the
            // preselected choice that addToCurrentCollection later tests for.
            if (collection.Loaded)
            {
                view.CollectionOptionComboBox.IsEnabled = true;
                view.CollectionOptionComboBox.SelectedIndex = 1;
            }
            else
            {
                view.CollectionOptionComboBox.IsEnabled = false;
                view.CollectionOptionComboBox.SelectedIndex = 0;
            }

            bool? result = view.ShowDialog();
            if (result == false || result == null)
            {
                selected = null;
                fullPath = null;
                // Cancelled or empty results still report true here, so callers must check
                // selected or fullPath for null before acting on this flag.
                addToCurrentCollection = true;
                return;
            }

            selected = view.TemplateListBox.SelectedItem as ProjectDefinition;
            if (selected == null)
            {
                fullPath = null;
                addToCurrentCollection = true;
                return;
            }

            string name = view.NameValueTextBox.Text;
            fullPath = this.CreateFullPath(name, view.LocationValueTextBox.Text, selected);
            // When no collection is loaded the combo box was disabled at index 0, so the project
            // is always stand-alone regardless of its selection.
            if (collection.Loaded)
            {
                addToCurrentCollection = view.CollectionOptionComboBox.SelectedIndex == 1;
            }
            else
            {
                addToCurrentCollection = false;
            }
        }

        /// <summary>
        /// Shows the add new dynamic folder window.
        /// </summary>
        /// <param name="dlgService">
        /// The dialog service that is used to show common dialogs for window.
        /// </param>
        /// <param name="path">
        /// The path that is entered by the user to use for this new dynamic folder.
        /// </param>
        /// <param name="filters">
        /// The filters that the user has entered for this new dynamic folder.
        /// </param>
        /// <param name="recursive">
        /// A value indication whether the new dynamic folder should contain nested dynamic folders
        /// to represent the directory structure.
        /// </param>
        /// <returns>
        /// A value indicating whether the user selected to create the dynamic folder in the dialog.
        /// </returns>
        public bool ShowAddNewDynamicFolder(ICommonDialogService dlgService, out string path, out string filters, out bool recursive)
        {
            AddDynamicFolderWindow view = new AddDynamicFolderWindow();
            view.Owner = Application.Current.MainWindow;
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            bool? result = view.ShowDialog();
            if (result == false || result == null)
            {
                // On cancel filters is empty rather than null while path is null, so callers
                // should rely on the return value, not on these outputs.
                filters = String.Empty;
                recursive = false;
                path = null;
                return false;
            }

            path = view.LocationValueTextBox.Text;
            // IsChecked is a nullable bool; comparing with true maps the indeterminate state to
            // false.
            recursive = view.RecursiveValueCheckBox.IsChecked == true;
            filters = view.FiltersValueTextBox.Text;
            return true;
        }
        #endregion

        #region Event Callbacks
        /// <summary>
        /// Called when a confirm add has been triggered so we can determine whether the new 
        /// project should actually be created.
        /// </summary>
        /// <param name="sender">
        /// The object that has raised the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="ConfirmAddEventArgs"/> that provides additional information about the
        /// event.
        /// </param>
        private void OnConfirmAddForNewProject(object sender, ConfirmAddEventArgs e)
        {
            // Builds the path the same way the caller does after the dialog closes, so the
            // existence check tests exactly the file that would be created.
            string fullPath = this.CreateFullPath(e.Name, e.Location, e.Definition);
            FileInfo info = new FileInfo(fullPath);
            if (info.Exists)
            {
                RsMessageBox.Show(LORVIVIO.Project.View.Resources.StringTable.ProjectExistsErrorMsg, null, MessageBoxButton.OK, MessageBoxImage.Error);
                e.Cancel = true;
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Creates the full path for a requested item based on a specified relative path.
        /// </summary>
        /// <param name="name">
        /// The relative name of the folder.
        /// </param>
        /// <param name="location">
        /// The target location for the file.
        /// </param>
        /// <param name="definition">
        /// The definition of the file we are going to create.
        /// </param>
        /// <returns>
        /// The full absolute path to where to create the new file.
        /// </returns>
        private string CreateFullPath(string name, string location, IDefinition definition)
        {
            // A null definition gives a null path rather than an exception, matching the null
            // fullPath the callers return when nothing is selected.
            if (definition == null)
            {
                return null;
            }

            // The extension is appended only when missing, so "Game" and "Game.proj" both give
            // "Game.proj" for a ".proj" definition. The check is case-sensitive, so "Game.PROJ"
            // would become "Game.PROJ.proj".
            if (!name.EndsWith(definition.Extension))
            {
                name += definition.Extension;
            }

            string path = Path.Combine(location, name);
            // GetFullPath resolves a relative location against the process's current directory, so
            // a location of "." yields a path under that directory rather than the collection's.
            return Path.GetFullPath(path);
        }
        #endregion
    } // LORVIVIO.Project.View.ProjectAddViewService {Class}
} // LORVIVIO.Project.View {Namespace}
