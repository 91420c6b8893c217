/*
 * Collects a folder location, typed or chosen in a folder browser, and allows confirmation only
 * when the text is a drive-rooted path with no invalid path characters.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;

namespace LORVIVIO.Project.View
{
    /// <summary>
    /// Interaction logic for AddDynamicFolderWindow.xaml
    /// </summary>
    public partial class AddDynamicFolderWindow : RsWindow
    {
        public AddDynamicFolderWindow()
        {
            InitializeComponent();
        }

        protected override bool CanConfirmDialog(CanExecuteCommandData e)
        {
            // Empty or whitespace-only text refuses confirmation before any pattern check.
            if (string.IsNullOrWhiteSpace(LocationValueTextBox.Text))
            {
                return false;
            }

            string reference = @"\A[a-zA-Z]:\\[^{0}]*\z";
            // The invalid characters fill a negated character class, so "C:\Data" matches while
            // "Data" or "C:Data" does not.
            reference = string.Format(reference, new string(Path.GetInvalidPathChars()));
            Regex rootRegex = new Regex(reference);
            if (!rootRegex.IsMatch(LocationValueTextBox.Text))
            {
                return false;
            }

            return true;
        }

        private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
        {
            string newRoot = null;
            Guid historyId = new Guid("341B1E2B-74D7-41B6-A613-395F54821C19");
            RsSelectFolderDialog dialog = new RsSelectFolderDialog(historyId);
            dialog.Title = "Select Directory";

            bool? result = dialog.ShowDialog();
            // If the dialog is cancelled, the text box keeps its current value.
            if (result == true)
            {
                newRoot = dialog.FileName;
            }
            else
            {
                return;
            }

            // The chosen path is normalized before it is shown.
            LocationValueTextBox.Text = Path.GetFullPath(newRoot);
        }
    }
} // LORVIVIO.Project.View namespace
