// Stand-in for the general framework (LORVIVIO.Editor.Controls.Perforce): version control left out; no file is under it.
using System;
using System.Collections.Generic;

namespace LORVIVIO.Editor.Controls.Perforce
{
    /// <summary>
    /// The version control service of a workspace without version control: no file is known to it.
    /// </summary>
    public class PerforceService : IPerforceService
    {
        #region Methods
        /// <summary>
        /// Gets the state of the specified files: none is known, so the list is empty.
        /// </summary>
        public IList<IPerforceFileMetaData> GetFileMetaData(IList<String> paths)
        {
            return new List<IPerforceFileMetaData>();
        }

        /// <summary>
        /// Does nothing: no file is under version control.
        /// </summary>
        public void EditFiles(IList<String> paths)
        {
        }

        /// <summary>
        /// Does nothing: no file is under version control.
        /// </summary>
        public void AddFiles(IList<String> paths)
        {
        }

        /// <summary>
        /// Does nothing: no file is under version control.
        /// </summary>
        public void RevertFiles(IList<String> paths)
        {
        }

        /// <summary>
        /// Does nothing: no file is under version control.
        /// </summary>
        public void RevertUnchangedFiles(IList<String> paths)
        {
        }

        /// <summary>
        /// Does nothing: no file is under version control.
        /// </summary>
        public void GetLatest(IList<String> paths)
        {
        }

        /// <summary>
        /// Starts a scope in which failures give null; this service never fails.
        /// </summary>
        public IDisposable SuspendExceptionsScope()
        {
            return new DisposableObject(null);
        }
        #endregion
    } // PerforceService
} // LORVIVIO.Editor.Controls.Perforce
