// Stand-in for the general framework (LORVIVIO.Editor): watches the files the editor has open for changes made outside it.
using System;
using System.Collections.Generic;
using System.IO;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Watches registered files and reports changes made to them outside the editor through
    /// <see cref="FileChanged"/>. A change is reported once per new write time; changes made
    /// while the path is suspended (the editor's own writes) are not reported.
    /// </summary>
    public class FileWatcherManager
    {
        #region Private Fields
        /// <summary>
        /// The watched files, by full path.
        /// </summary>
        private readonly Dictionary<String, WatchedFile> _files = new Dictionary<String, WatchedFile>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region Events
        /// <summary>
        /// Occurs, on a worker thread, when a registered file is changed, deleted or renamed
        /// outside the editor.
        /// </summary>
        public event EventHandler<FileSystemEventArgs> FileChanged;
        #endregion

        #region Methods
        /// <summary>
        /// Starts watching the specified file; a file already watched stays watched once.
        /// </summary>
        public void RegisterFile(String path)
        {
            String fullPath = Path.GetFullPath(path);
            lock (_files)
            {
                if (_files.ContainsKey(fullPath))
                {
                    return;
                }

                WatchedFile file = new WatchedFile(fullPath);
                FileSystemWatcher watcher = new FileSystemWatcher(Path.GetDirectoryName(fullPath), Path.GetFileName(fullPath));
                watcher.NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size;
                watcher.Changed += (s, e) => this.OnFileEvent(file, e);
                watcher.Deleted += (s, e) => this.OnFileEvent(file, e);
                watcher.Renamed += (s, e) => this.OnFileEvent(file, e);
                watcher.EnableRaisingEvents = true;
                file.Watcher = watcher;
                _files.Add(fullPath, file);
            }
        }

        /// <summary>
        /// Stops watching the specified file.
        /// </summary>
        public void UnregisterFile(String path)
        {
            String fullPath = Path.GetFullPath(path);
            lock (_files)
            {
                WatchedFile file;
                if (_files.TryGetValue(fullPath, out file))
                {
                    _files.Remove(fullPath);
                    file.Watcher.Dispose();
                    file.Watcher = null;
                }
            }
        }

        /// <summary>
        /// Mutes the change reports of the specified file until the returned token is disposed,
        /// so that the editor's own writes are not reported. A path that is not watched (or
        /// null) has nothing to mute.
        /// </summary>
        public DisposableObject SuspendChangeEvent(String path)
        {
            WatchedFile file = null;
            lock (_files)
            {
                if (!String.IsNullOrEmpty(path) && _files.TryGetValue(Path.GetFullPath(path), out file))
                {
                    file.SuspendCount++;
                }
            }

            if (file == null)
            {
                return new DisposableObject(null);
            }

            return new DisposableObject(() =>
            {
                lock (_files)
                {
                    file.SuspendCount--;
                    file.LastWriteTime = File.GetLastWriteTimeUtc(file.FullPath);
                }
            });
        }

        /// <summary>
        /// Reports an event of a watched file unless it is muted or its write time was seen.
        /// </summary>
        private void OnFileEvent(WatchedFile file, FileSystemEventArgs e)
        {
            lock (_files)
            {
                DateTime writeTime = File.GetLastWriteTimeUtc(file.FullPath);
                Boolean seen = writeTime == file.LastWriteTime;
                file.LastWriteTime = writeTime;
                if (seen || file.SuspendCount > 0 || file.Watcher == null)
                {
                    return;
                }
            }

            EventHandler<FileSystemEventArgs> handler = this.FileChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        #endregion

        #region Classes
        /// <summary>
        /// The state of one watched file.
        /// </summary>
        private sealed class WatchedFile
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="WatchedFile"/> class.
            /// </summary>
            public WatchedFile(String fullPath)
            {
                this.FullPath = fullPath;
                this.LastWriteTime = File.GetLastWriteTimeUtc(fullPath);
            }

            /// <summary>
            /// Gets the full path of the file.
            /// </summary>
            public String FullPath { get; private set; }

            /// <summary>
            /// Gets or sets the watcher of the file; null once the file is unregistered.
            /// </summary>
            public FileSystemWatcher Watcher { get; set; }

            /// <summary>
            /// Gets or sets the last write time seen.
            /// </summary>
            public DateTime LastWriteTime { get; set; }

            /// <summary>
            /// Gets or sets the number of open suspensions.
            /// </summary>
            public Int32 SuspendCount { get; set; }
        } // WatchedFile
        #endregion
    } // FileWatcherManager
} // LORVIVIO.Editor
