using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using MetadataEditor.ParsingErrors;
using LORVIVIO.Base.Editor;
using LORVIVIO.Base.Editor.Command;
using System.Linq.Expressions;

namespace MetadataEditor.UI.View
{
    /// <summary>
    /// Represents the view-model to use for the parsing error view.
    /// </summary>
    public class ParsingErrorViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// A observable collection of error groups that should be displayed to the user.
        /// </summary>
        public ObservableCollection<ParsingErrorGroup> ErrorGroups
        {
            get
            {
                return m_errorGroups;
            }

            set
            {
                // The collection is replaced as a whole here. Adding items to it raises the
                // collection's own change events instead.
                this.SetPropertyValue(
                    value,
                    () => this.ErrorGroups,
                    new PropertySetDelegate(delegate(object newValue) { m_errorGroups = (ObservableCollection<ParsingErrorGroup>)newValue; }));
            }
        }

        /// <summary>
        /// The source for the bitmap that should be used to represent the main icon of the error
        /// view.
        /// </summary>
        public BitmapSource IconSource
        {
            get
            {
                return m_iconSource;
            }

            set
            {
                this.SetPropertyValue(
                    value,
                    () => this.IconSource,
                    new PropertySetDelegate(delegate(object newValue) { m_iconSource = (BitmapSource)newValue; }));
            }
        }

        /// <summary>
        /// Used to expose the dialog result for the parsing error view to make it easier to close
        /// the dialog thought the command interface.
        /// </summary>
        public bool? DialogResult
        {
            get
            {
                return m_dialogCloser;
            }

            set
            {
                this.SetPropertyValue(
                    value,
                    () => this.DialogResult,
                    new PropertySetDelegate(delegate(object newValue) { m_dialogCloser = (bool?)newValue; }));
            }
        }

        /// <summary>
        /// The first message that should be displayed within the main window above the
        /// error list.
        /// </summary>
        public string MessageOne
        {
            get
            {
                return m_message1;
            }

            set
            {
                // Unchanged text is ignored, so assigning the same message does not go through
                // SetPropertyValue.
                if (m_message1 == value)
                {
                    return;
                }

                this.SetPropertyValue(
                    value,
                    () => this.MessageOne,
                    new PropertySetDelegate(delegate(object newValue) { m_message1 = (string)newValue; }));
            }
        }

        /// <summary>
        /// The second message that should be displayed within the main window below the error
        /// list.
        /// </summary>
        public string MessageTwo
        {
            get
            {
                return m_message2;
            }

            set
            {
                if (m_message2 == value)
                {
                    return;
                }

                this.SetPropertyValue(
                    value,
                    () => this.MessageTwo,
                    new PropertySetDelegate(delegate(object newValue) { m_message2 = (string)newValue; }));
            }
        }
        #endregion Properties

        #region Construtors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:ParsingErrorViewModel"/> class.
        /// </summary>
        /// <param name="errorGroups">
        /// The collection of error categories that should be showed in this view.
        /// </param>
        private ParsingErrorViewModel(IEnumerable<ParsingErrorGroup> errorGroups)
        {
            // The constructor is private, so instances are made only by the two static Show
            // methods. The groups are copied in one pass, so later changes to the caller's
            // sequence are not seen. An empty sequence gives an empty list, and a null one throws
            // NullReferenceException in the foreach.
            this.ErrorGroups = new ObservableCollection<ParsingErrorGroup>();
            foreach (ParsingErrorGroup group in errorGroups)
            {
                this.ErrorGroups.Add(group);
            }
        }
        #endregion Constructor

        #region Commands
        /// <summary>
        /// The command used to close the parsing error window.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get
            {
                if (m_closeCommand == null)
                {
                    m_closeCommand = new RelayCommand(param => this.Close(param), param => this.CanClose(param));
                }

                return m_closeCommand;
            }
        }
        #endregion Commands

        #region Commands Callbacks
        /// <summary>
        /// Determines whether the windows close command can be executed.
        /// </summary>
        /// <param name="param">
        /// The parameters this command takes.
        /// </param>
        /// <returns>
        /// This is always true close command can always bee executed.
        /// </returns>
        private bool CanClose(object param)
        {
            return true;
        }

        /// <summary>
        /// Closes the parsing error view.
        /// </summary>
        /// <param name="param">
        /// The parameters this command takes.
        /// </param>
        private void Close(object param)
        {
            this.DialogResult = true;
        }
        #endregion Command Callbacks
        /// <summary>
        /// Called when the metadata editor fails to load the metadata definitions from our
        /// predefined metadata directory.
        /// </summary>
        /// <param name="errorGroups">
        /// The collection of error categories that should be showed in this view.
        /// </param>
        public static void ShowParserErrorViewForDefinitions(IEnumerable<ParsingErrorGroup> errorGroups)
        {
            // Invoke runs the delegate synchronously on the UI thread, so this method can be
            // called from a loading thread. That thread blocks until the window has been shown.
            // Application.Current must exist.
            Application.Current.Dispatcher.Invoke(
                new Action(
                    delegate
                    {
                        ParsingErrorViewModel viewModel = new ParsingErrorViewModel(errorGroups);
                        viewModel.MessageOne = "The metadata definitions have finished loading, however there were a number of errors " +
                            "during the loading process that can be viewed below.";
                        viewModel.MessageTwo = "Having errors in the metadata definitions will result in the Metadata Editor being " +
                            "less stable and could potentially result in certain meta files failing to open. With this being " +
                            "said it is best to get these errors fixed as soon as possible.";

                        // Int32Rect.Empty converts the whole icon, and FromEmptyOptions keeps its
                        // native size.
                        System.Drawing.Icon sysicon = System.Drawing.SystemIcons.Warning;
                        viewModel.IconSource =
                            Imaging.CreateBitmapSourceFromHIcon(
                            sysicon.Handle,
                            System.Windows.Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                        ParsingErrorView window = new ParsingErrorView();
                        // Setting Owner throws InvalidOperationException when MainWindow has not
                        // been shown yet. The window is then shown without an owner.
                        try
                        {
                            window.Owner = Application.Current.MainWindow;
                        }
                        catch (InvalidOperationException)
                        {
                        }

                        window.DataContext = viewModel;
                        // The title names the root from application settings as it stands when the
                        // window opens.
                        window.Title = "Metadata Definition Parsing Errors - " + Properties.Settings.Default.MetadataDefinitionRoot;
                        // The window is modeless, so Invoke returns without waiting for it to
                        // close.
                        window.Show();
                    }),
                null);
        }

        /// <summary>
        /// Called when the metadata editor failed to load the correct meta data definitions for
        /// a meta file we are trying to open.
        /// </summary>
        /// <param name="errorGroups">
        /// The collection of error categories that should be showed in this view.
        /// </param>
        public static void ShowParserErrorViewForFileOpening(IEnumerable<ParsingErrorGroup> errorGroups)
        {
            Application.Current.Dispatcher.Invoke(
                new Action(
                    delegate
                    {
                        ParsingErrorViewModel viewModel = new ParsingErrorViewModel(errorGroups);
                        viewModel.MessageOne = "An error occured while trying to load the metadata file which can be viewed below.";
                        viewModel.MessageTwo = "";

                        // The error icon marks a file that could not be opened, while the
                        // definitions window uses the warning icon.
                        System.Drawing.Icon sysicon = System.Drawing.SystemIcons.Error;
                        viewModel.IconSource =
                            Imaging.CreateBitmapSourceFromHIcon(
                            sysicon.Handle,
                            System.Windows.Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());

                        ParsingErrorView window = new ParsingErrorView();
                        window.Owner = Application.Current.MainWindow;
                        window.DataContext = viewModel;
                        window.Title = "Metadata Definition Parsing Errors - " + Properties.Settings.Default.MetadataDefinitionRoot;
                        window.Show();
                    }),
                null);
        }

        /// <summary>
        /// The error groups that are displayed to the user.
        /// </summary>
        private ObservableCollection<ParsingErrorGroup> m_errorGroups;

        /// <summary>
        /// The source for the bitmap that should be used to represnet the main icon of the
        /// error view.
        /// </summary>
        private BitmapSource m_iconSource;

        /// <summary>
        /// The command used to close the parsing error window.
        /// </summary>
        private RelayCommand m_closeCommand;

        /// <summary>
        /// Used to expose the dialog result for the parsing error view to make it easier to
        /// close the dialog thought the command interface.
        /// </summary>
        private bool? m_dialogCloser;

        /// <summary>
        /// The first message that should be displayed within the main window above the
        /// error list.
        /// </summary>
        private string m_message1;

        /// <summary>
        /// The second message that should be displayed within the main window below the
        /// error list.
        /// </summary>
        private string m_message2;
    }
} // MetadataEditor.UI.View
