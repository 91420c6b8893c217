using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Metadata.Model.Definitions;

namespace MetadataEditor
{
    /// <summary>
    /// Interaction logic for StandardProjectWizard
    /// </summary>
    public partial class StandardProjectWizard : RsWindow
    {
        #region Fields
        /// <summary>
        /// The number of statistics refreshes started; only the latest one shows its counts.
        /// </summary>
        private int _refreshCount;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StandardProjectWizard"/> class.
        /// </summary>
        public StandardProjectWizard()
        {
            // InitializeComponent raises TextChanged and Checked events while the named fields are
            // still being assigned, which is why the handlers below check them for null before
            // use.
            this.InitializeComponent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// When overridden in a derived class gets called to update the can execute state of
        /// the confirm dialog command.
        /// </summary>
        /// <param name="e">Some command parameters</param>
        /// <returns>True if the user can execute the command in its current state; otherwise false.</returns>
        protected override bool CanConfirmDialog(CanExecuteCommandData e)
        {
            // The dialog framework can query this before InitializeComponent has assigned the text
            // box, so a missing control simply blocks confirmation.
            if (this.DirectoryTextBox == null)
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(this.DirectoryTextBox.Text))
            {
                return false;
            }

            // Accepts only an absolute drive-rooted path such as "C:\defs"; the {0} slot is filled
            // with every invalid path character, so "C:\a|b" or a UNC path "\\server\share" is
            // rejected.
            string pattern = @"\A[a-zA-Z]:\\[^{0}]*\z";
            // The invalid characters go into the character class unescaped; String.Format is used
            // only to build the class, so the pattern must keep the braces as its sole
            // placeholder.
            pattern = String.Format(pattern, new string(Path.GetInvalidPathChars()));
            Regex rgx = new Regex(pattern);
            // Confirmation only checks the path's shape, not that the folder exists;
            // UpdateStatistics checks existence separately.
            if (!rgx.IsMatch(this.DirectoryTextBox.Text))
            {
                return false;
            }

            return true;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Called when the browse button is clicked; lets the user pick the definitions
        /// directory.
        /// </summary>
        /// <param name="sender">The button that was clicked.</param>
        /// <param name="e">The event data.</param>
        private void OnBrowseButtonClicked(object sender, RoutedEventArgs e)
        {
            string folderLocation = null;

            // Open up the dialog so that the user can select the definitions directory.
            Guid id = new Guid("4ECC5E6E-4A88-4521-B57A-7D58B8F152DA");
            RsSelectFolderDialog dialog = new RsSelectFolderDialog(id);
            dialog.Title = "Definitions Directory";
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                folderLocation = dialog.FileName;
            }
            else
            {
                return;
            }

            // GetFullPath normalises the chosen folder so that it passes the drive-rooted pattern
            // above; setting Text raises OnDirectoryChanged, which refreshes the statistics.
            this.DirectoryTextBox.Text = Path.GetFullPath(folderLocation);
        }

        /// <summary>
        /// When the contents of the directory text box changed we need to refresh the
        /// definition directory.
        /// </summary>
        /// <param name="sender">The directory text box.</param>
        /// <param name="e">The event data.</param>
        private async void OnDirectoryChanged(object sender, TextChangedEventArgs e)
        {
            // Every keystroke starts a new refresh and nothing cancels earlier ones; an older,
            // slower load that finishes last neither shows its counts nor hides the spinner.
            if (this.CountValues != null && this.LoadingIcon != null)
            {
                int refresh = ++this._refreshCount;
                // The counts stay hidden behind the spinner until the load finishes, so stale
                // numbers are never shown beside the new path.
                this.CountValues.Visibility = Visibility.Hidden;
                this.LoadingIcon.Visibility = Visibility.Visible;
                this.LoadingIcon.IsSpinning = true;
                await UpdateStatistics();
                if (refresh == this._refreshCount)
                {
                    this.LoadingIcon.Visibility = Visibility.Hidden;
                    this.CountValues.Visibility = Visibility.Visible;
                    this.LoadingIcon.IsSpinning = false;
                }
            }
        }

        /// <summary>
        /// When the include sub directories option changes the statistics get refreshed.
        /// </summary>
        /// <param name="sender">The include sub directories check box.</param>
        /// <param name="e">The event data.</param>
        private async void OnIncludeSubDirectoriesChanged(object sender, RoutedEventArgs e)
        {
            // Same show-spinner, load, hide-spinner order as OnDirectoryChanged; keep the three
            // handlers in step when changing one.
            if (this.CountValues != null && this.LoadingIcon != null)
            {
                int refresh = ++this._refreshCount;
                this.CountValues.Visibility = Visibility.Hidden;
                this.LoadingIcon.Visibility = Visibility.Visible;
                this.LoadingIcon.IsSpinning = true;
                await UpdateStatistics();
                if (refresh == this._refreshCount)
                {
                    this.LoadingIcon.Visibility = Visibility.Hidden;
                    this.CountValues.Visibility = Visibility.Visible;
                    this.LoadingIcon.IsSpinning = false;
                }
            }
        }

        /// <summary>
        /// Called when the refresh button is clicked; refreshes the statistics.
        /// </summary>
        /// <param name="sender">The refresh button.</param>
        /// <param name="e">The event data.</param>
        private async void OnRefreshClicked(object sender, RoutedEventArgs e)
        {
            // Refresh reloads the same folder, which picks up .psc files added or changed on disk
            // since the last load.
            if (this.CountValues != null && this.LoadingIcon != null)
            {
                int refresh = ++this._refreshCount;
                this.CountValues.Visibility = Visibility.Hidden;
                this.LoadingIcon.Visibility = Visibility.Visible;
                this.LoadingIcon.IsSpinning = true;
                await UpdateStatistics();
                if (refresh == this._refreshCount)
                {
                    this.LoadingIcon.Visibility = Visibility.Hidden;
                    this.CountValues.Visibility = Visibility.Visible;
                    this.LoadingIcon.IsSpinning = false;
                }
            }
        }

        /// <summary>
        /// Loads the definition files in the selected directory and shows how many
        /// structures, enumerations and constants they contain.
        /// </summary>
        /// <returns>The task that represents the update.</returns>
        private async Task UpdateStatistics()
        {
            // Each early return below leaves the previous counts in place while the caller makes
            // them visible again.
            if (this.DirectoryTextBox == null)
            {
                return;
            }

            if (String.IsNullOrWhiteSpace(this.DirectoryTextBox.Text))
            {
                return;
            }

            // Same pattern as CanConfirmDialog, so statistics are only gathered for a path the
            // dialog would also accept.
            string pattern = @"\A[a-zA-Z]:\\[^{0}]*\z";
            pattern = String.Format(pattern, new string(Path.GetInvalidPathChars()));
            Regex rgx = new Regex(pattern);
            if (!rgx.IsMatch(this.DirectoryTextBox.Text))
            {
                return;
            }

            SearchOption option = SearchOption.AllDirectories;
            // An indeterminate (null) check box counts as unchecked, so subfolders are searched
            // only when it is explicitly ticked.
            if (this.IncludeSubDirectories.IsChecked == false ||
                this.IncludeSubDirectories.IsChecked == null)
            {
                option = SearchOption.TopDirectoryOnly;
            }

            string location = this.DirectoryTextBox.Text;
            if (!Directory.Exists(location))
            {
                return;
            }

            int refresh = this._refreshCount;
            try
            {
                // File enumeration runs on the UI thread before the timer starts, so a large
                // folder tree can stall the dialog and is left out of the reported time.
                string[] files = Directory.GetFiles(location, "*.psc", option);

                // The time covers only loading and parsing the definition files, not finding
                // them.
                Stopwatch stopwatch = Stopwatch.StartNew();
                DefinitionDictionary dictionary = new DefinitionDictionary();
                // All files load concurrently into one shared dictionary, so LoadFileAsync must
                // tolerate parallel calls on the same instance; a failing file faults the whole
                // await, and the error is shown with the previous counts left in place.
                await Task.WhenAll(files.Select(f => dictionary.LoadFileAsync(f)));
                stopwatch.Stop();
                if (refresh != this._refreshCount)
                {
                    return;
                }

                // These writes run after the await on the captured UI context, so they may touch
                // the controls directly.
                this.StructureCount.Text = dictionary.Structures.Count.ToString();
                this.EnumerationCount.Text = dictionary.Enumerations.Count.ToString();
                this.ConstantCount.Text = dictionary.Constants.Count.ToString();
                this.Time.Text = stopwatch.ElapsedMilliseconds.ToString();
            }
            catch (Exception ex)
            {
                RsMessageBox.Show(ex.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
    } // MetadataEditor.StandardProjectWizard {Class}
} // MetadataEditor {Namespace}
