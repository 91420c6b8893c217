using System;
using LORVIVIO.Editor;
using LORVIVIO.Project.View.Resources;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.View.Dialogs
{
    /// <summary>
    /// The window that picks the definition, name and location of a new project.
    /// </summary>
    public class ProjectAddSelectorWindow : SelectorWindow
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectAddSelectorWindow"/> class.
        /// </summary>
        public ProjectAddSelectorWindow()
        {
            this.Title = SelectorWindowResources.AddProjectTitle;
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user confirms, while the window is open; a cancel keeps it open.
        /// </summary>
        public event EventHandler<ConfirmAddEventArgs> ConfirmAdd;
        #endregion

        #region Methods
        /// <summary>
        /// Lists the project definitions of the collection.
        /// </summary>
        public void SetDefinition(ProjectCollectionNode collection)
        {
            this.SetDefinitions(collection.Definition.ProjectDefinitions);
        }

        /// <summary>
        /// Closes the dialog with a true result unless a <see cref="ConfirmAdd"/> handler cancels.
        /// </summary>
        protected override void ConfirmDialog(ExecuteCommandData e)
        {
            ConfirmAddEventArgs args = new ConfirmAddEventArgs(
                NameValueTextBox.Text, LocationValueTextBox.Text, TemplateListBox.SelectedItem as IDefinition);
            this.ConfirmAdd?.Invoke(this, args);
            if (!args.Cancel)
            {
                this.DialogResult = true;
            }
        }
        #endregion
    } // ProjectAddSelectorWindow
} // LORVIVIO.Project.View.Dialogs
