using System.IO;
using System.Windows;
using LORVIVIO.Metadata.ViewModel.Project;
using LORVIVIO.Project.View;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace MetadataEditor
{
    /// <summary>
    /// The add-view service of the metadata editor; new items are chosen in the
    /// <see cref="MetadataAddItemWindow"/>, which groups the project's structures by category.
    /// </summary>
    public class MetadataAddViewService : ProjectAddViewService
    {
        #region Methods
        /// <summary>
        /// Shows the new item window for the specified project; both outputs are null when it is
        /// cancelled or nothing is selected.
        /// </summary>
        public override void ShowNewItemSelector(
            ProjectNode project,
            string initialLocation,
            string initialName,
            out ProjectItemDefinition selected,
            out string fullPath)
        {
            MetadataAddItemWindow view = new MetadataAddItemWindow();
            view.Owner = Application.Current.MainWindow;
            view.SetDefinition(project as StandardProjectNode);
            view.LocationValueTextBox.Text = initialLocation;
            if (initialName != null)
            {
                view.NameValueTextBox.Text = initialName;
            }

            selected = view.ShowDialog() == true ? view.TemplateListBox.SelectedItem as ProjectItemDefinition : null;
            fullPath = null;
            if (selected == null)
            {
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
    } // MetadataEditor.MetadataAddViewService {Class}
} // MetadataEditor {Namespace}
