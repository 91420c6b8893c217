// Stand-in for the general framework (LORVIVIO.Editor): the application base class that starts and closes the program.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The base class of the editor applications: runs the main window, serves default services, keeps recent-file lists.
    /// </summary>
    public abstract class RsApplication : Application, ICommandServiceProvider
    {
        #region Private Fields
        /// <summary>
        /// The most entries a recent-file list keeps.
        /// </summary>
        private const int MaxMruCount = 10;

        /// <summary>
        /// The settings list holding the main window's placement.
        /// </summary>
        private const String LayoutListName = "MainWindowLayout";

        /// <summary>
        /// The default message box service.
        /// </summary>
        private readonly IMessageBoxService _messageBoxService = new MessageBoxService();

        /// <summary>
        /// The recent-file lists loaded so far, by name.
        /// </summary>
        private readonly Dictionary<String, ObservableCollection<String[]>> _mruLists =
            new Dictionary<String, ObservableCollection<String[]>>();

        /// <summary>
        /// The command-line arguments that are not switches.
        /// </summary>
        private String[] _trailingArguments = new String[0];
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the main window's placement is kept between runs.
        /// </summary>
        protected virtual bool MakeLayoutPersistent
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the command-line arguments that are not switches (switches start with '-' or '/').
        /// </summary>
        protected IEnumerable<String> TrailingArguments
        {
            get { return _trailingArguments; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Runs the specified application, showing an exception that escapes a command in an error box; returns when it shuts down.
        /// </summary>
        public static void OnEntry(RsApplication application, ApplicationMode mode)
        {
            application.Startup += application.OnApplicationStartup;
            application.DispatcherUnhandledException += (s, e) =>
            {
                application._messageBoxService.ShowStandardErrorBox(e.Exception.Message, null);
                e.Handled = true;
            };
            application.Run();
        }

        /// <summary>
        /// Determines whether the windows can close without <see cref="HandleWindowsClosing"/> asking the user.
        /// </summary>
        public virtual bool CanCloseWithoutInteraction(ISet<Window> windows)
        {
            return true;
        }

        /// <summary>
        /// Gets called when the windows are about to close; setting Cancel keeps them open.
        /// </summary>
        public virtual void HandleWindowsClosing(ISet<Window> windows, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Gets the service of the specified type: the framework's message box and common dialog services, or null.
        /// </summary>
        public virtual object GetService(Type serviceType)
        {
            if (serviceType == typeof(IMessageBoxService))
            {
                return _messageBoxService;
            }

            if (serviceType == typeof(ICommonDialogService))
            {
                return new CommonDialogService();
            }

            return null;
        }

        /// <summary>
        /// Gets the service of the specified type, or null.
        /// </summary>
        public T GetService<T>() where T : class
        {
            return this.GetService(typeof(T)) as T;
        }

        /// <summary>
        /// Puts the path and its additional strings at the top of the named recent-file list and saves it.
        /// </summary>
        public void AddToMruList(String listName, String path, params String[] additional)
        {
            ObservableCollection<String[]> list = this.GetMruEntries(listName);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (String.Equals(list[i][0], path, StringComparison.OrdinalIgnoreCase))
                {
                    list.RemoveAt(i);
                }
            }

            list.Insert(0, new[] { path }.Concat(additional ?? new String[0]).ToArray());
            while (list.Count > MaxMruCount)
            {
                list.RemoveAt(list.Count - 1);
            }

            UserSettings.SetList("Mru:" + listName, list);
        }

        /// <summary>
        /// Gets the named recent-file list, most recent first: each entry is the path and its additional strings.
        /// </summary>
        public ReadOnlyObservableCollection<String[]> GetMruList(String listName)
        {
            return new ReadOnlyObservableCollection<String[]>(this.GetMruEntries(listName));
        }

        /// <summary>
        /// Creates the window that this application uses as its main window.
        /// </summary>
        protected abstract Window CreateMainWindow();

        /// <summary>
        /// Called once the main window has been shown.
        /// </summary>
        protected virtual Task OnMainWindowShown(Window mainWindow)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Gets the named recent-file list, loading it on first use.
        /// </summary>
        private ObservableCollection<String[]> GetMruEntries(String listName)
        {
            ObservableCollection<String[]> list;
            if (!_mruLists.TryGetValue(listName, out list))
            {
                list = new ObservableCollection<String[]>(UserSettings.GetList("Mru:" + listName));
                _mruLists.Add(listName, list);
            }

            return list;
        }

        /// <summary>
        /// Starts the application: keeps the arguments, then creates, places and shows the main window.
        /// </summary>
        private async void OnApplicationStartup(Object sender, StartupEventArgs e)
        {
            DispatcherHelper.Initialise();
            _trailingArguments = e.Args.Where(a => !a.StartsWith("-") && !a.StartsWith("/")).ToArray();
            Window mainWindow = this.CreateMainWindow();
            this.MainWindow = mainWindow;
            if (this.MakeLayoutPersistent)
            {
                RestoreLayout(mainWindow);
            }

            mainWindow.Closing += this.OnMainWindowClosing;
            mainWindow.Show();
            await this.OnMainWindowShown(mainWindow);
        }

        /// <summary>
        /// Lets the application cancel the closing of its windows, and saves the main window's placement.
        /// </summary>
        private void OnMainWindowClosing(Object sender, CancelEventArgs e)
        {
            HashSet<Window> windows = new HashSet<Window>(this.Windows.Cast<Window>());
            windows.Add((Window)sender);
            if (!this.CanCloseWithoutInteraction(windows))
            {
                CancelEventArgs args = new CancelEventArgs();
                this.HandleWindowsClosing(windows, args);
                if (args.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            if (this.MakeLayoutPersistent)
            {
                SaveLayout((Window)sender);
            }
        }

        /// <summary>
        /// Puts the window where it was when last closed, if that is still on screen.
        /// </summary>
        private static void RestoreLayout(Window window)
        {
            IList<String[]> saved = UserSettings.GetList(LayoutListName);
            Double[] bounds;
            WindowState state;
            if (saved.Count == 0 || saved[0].Length != 5 || !Enum.TryParse(saved[0][4], out state))
            {
                return;
            }

            try
            {
                bounds = saved[0].Take(4).Select(v => Double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            }
            catch (FormatException)
            {
                return;
            }

            Rect screen = new Rect(
                SystemParameters.VirtualScreenLeft,
                SystemParameters.VirtualScreenTop,
                SystemParameters.VirtualScreenWidth,
                SystemParameters.VirtualScreenHeight);
            if (!screen.IntersectsWith(new Rect(bounds[0], bounds[1], bounds[2], bounds[3])))
            {
                return;
            }

            window.WindowStartupLocation = WindowStartupLocation.Manual;
            window.Left = bounds[0];
            window.Top = bounds[1];
            window.Width = bounds[2];
            window.Height = bounds[3];
            window.WindowState = state == WindowState.Minimized ? WindowState.Normal : state;
        }

        /// <summary>
        /// Saves the window's normal bounds and state.
        /// </summary>
        private static void SaveLayout(Window window)
        {
            Rect bounds = window.RestoreBounds;
            if (bounds.IsEmpty)
            {
                return;
            }

            String[] entry =
            {
                bounds.Left.ToString(CultureInfo.InvariantCulture),
                bounds.Top.ToString(CultureInfo.InvariantCulture),
                bounds.Width.ToString(CultureInfo.InvariantCulture),
                bounds.Height.ToString(CultureInfo.InvariantCulture),
                window.WindowState.ToString(),
            };
            UserSettings.SetList(LayoutListName, new[] { entry });
        }
        #endregion // Methods
    } // RsApplication
} // LORVIVIO.Editor
