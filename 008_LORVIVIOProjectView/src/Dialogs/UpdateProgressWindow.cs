using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using LORVIVIO.Editor.Controls;
using LORVIVIO.Project.View.Resources;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;

namespace LORVIVIO.Project.View.Dialogs
{
    /// <summary>
    /// A window that converts files through their updating item definitions, showing the progress.
    /// </summary>
    public class UpdateProgressWindow : Window
    {
        #region Fields
        /// <summary>
        /// The project whose item definitions convert the files.
        /// </summary>
        private readonly ProjectNode _project;

        /// <summary>
        /// The files to convert.
        /// </summary>
        private readonly List<string> _filesToUpdate;

        /// <summary>
        /// The converted files.
        /// </summary>
        private readonly List<string> _filesUpdated = new List<string>();

        /// <summary>
        /// The bar counting the files tried.
        /// </summary>
        private readonly ProgressBar _progress = new ProgressBar { Height = 20, Margin = new Thickness(8) };
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="UpdateProgressWindow"/> class.
        /// </summary>
        public UpdateProgressWindow(ProjectNode project, List<string> filesToUpdate)
        {
            _project = project;
            _filesToUpdate = filesToUpdate;
            _progress.Maximum = filesToUpdate.Count;
            this.Title = SelectorWindowResources.UpdateProgressTitle;
            this.Width = 400;
            this.SizeToContent = SizeToContent.Height;
            this.ResizeMode = ResizeMode.NoResize;
            this.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            this.Content = _progress;
            this.ContentRendered += this.OnContentRendered;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the paths of the converted files (with their updated extension).
        /// </summary>
        public IReadOnlyList<string> FilesUpdated
        {
            get { return _filesUpdated; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Converts the files one by one, letting the window redraw; a failed file is reported and left out.
        /// </summary>
        private async void OnContentRendered(object sender, EventArgs e)
        {
            this.ContentRendered -= this.OnContentRendered;
            foreach (string file in _filesToUpdate)
            {
                await Dispatcher.Yield(DispatcherPriority.Background);
                try
                {
                    IRequiresUpdatingDefinition definition =
                        (IRequiresUpdatingDefinition)_project.Definition.GetItemDefinition(Path.GetExtension(file));
                    string target = Path.ChangeExtension(file, definition.UpdatedExtension);
                    using (MemoryStream input = new MemoryStream(File.ReadAllBytes(file)))
                    using (FileStream output = File.Create(target))
                    {
                        definition.Update(input, output, _project);
                    }

                    _filesUpdated.Add(target);
                }
                catch (Exception ex)
                {
                    RsMessageBox.Show(ex.Message, file, MessageBoxButton.OK, MessageBoxImage.Error);
                }

                _progress.Value++;
            }

            this.Close();
        }
        #endregion
    } // UpdateProgressWindow
} // LORVIVIO.Project.View.Dialogs
