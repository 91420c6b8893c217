// Stand-in for the general framework (LORVIVIO.Editor): keeps backups of the documents the editor has open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Keeps a backup of each registered document, refreshed at each interval while it is modified.
    /// </summary>
    public class FileBackupManager
    {
        #region Private Fields
        /// <summary>
        /// The directory holding the backups.
        /// </summary>
        private readonly String _backupDirectory;

        /// <summary>
        /// The backup path of each registered document.
        /// </summary>
        private readonly Dictionary<DocumentItem, String> _backups = new Dictionary<DocumentItem, String>();

        /// <summary>
        /// The context of the creating (UI) thread, where documents are saved; null to save on the timer thread.
        /// </summary>
        private readonly SynchronizationContext _context;

        /// <summary>
        /// The timer starting the periodic backups.
        /// </summary>
        private readonly Timer _timer;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="FileBackupManager"/> class.
        /// </summary>
        public FileBackupManager(String backupDirectory, TimeSpan interval)
        {
            _backupDirectory = backupDirectory;
            _context = SynchronizationContext.Current;
            _timer = new Timer(this.OnTimer, null, interval, interval);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Starts keeping a backup of the specified document, beginning with a copy of its file.
        /// </summary>
        public void RegisterFile(DocumentItem document)
        {
            String backupPath = this.GetBackupPath(document.FullPath);
            lock (_backups)
            {
                _backups[document] = backupPath;
            }

            if (File.Exists(document.FullPath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(backupPath));
                File.Copy(document.FullPath, backupPath, true);
            }
        }

        /// <summary>
        /// Stops keeping a backup of the specified document and removes its backup.
        /// </summary>
        public void UnregisterFile(DocumentItem document)
        {
            String backupPath;
            lock (_backups)
            {
                if (!_backups.TryGetValue(document, out backupPath))
                {
                    return;
                }

                _backups.Remove(document);
            }

            File.Delete(backupPath);
        }

        /// <summary>
        /// Gets the backup path of the specified file: its full path mirrored under the backup directory.
        /// </summary>
        public String GetBackupPath(String path)
        {
            String relative = Path.GetFullPath(path).Replace(":", String.Empty).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            return Path.Combine(_backupDirectory, relative);
        }

        /// <summary>
        /// Writes the unsaved content of every modified registered document to its backup.
        /// </summary>
        public void BackupModifiedDocuments()
        {
            List<KeyValuePair<DocumentItem, String>> backups;
            lock (_backups)
            {
                backups = new List<KeyValuePair<DocumentItem, String>>(_backups);
            }

            foreach (KeyValuePair<DocumentItem, String> backup in backups)
            {
                if (!backup.Key.IsModified)
                {
                    continue;
                }

                using (MemoryStream stream = new MemoryStream())
                {
                    if (!backup.Key.Save(stream))
                    {
                        continue;
                    }

                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(backup.Value));
                        File.WriteAllBytes(backup.Value, stream.ToArray());
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                    {
                        // A backup that cannot be written is skipped until the next interval.
                    }
                }
            }
        }

        /// <summary>
        /// Starts a periodic backup on the creating thread's context.
        /// </summary>
        private void OnTimer(Object state)
        {
            if (_context != null)
            {
                _context.Post(s => this.BackupModifiedDocuments(), null);
            }
            else
            {
                this.BackupModifiedDocuments();
            }
        }
        #endregion
    } // FileBackupManager
} // LORVIVIO.Editor
