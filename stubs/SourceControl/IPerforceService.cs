// Stand-in for the general framework (LORVIVIO.Editor): the version control contract.
using System;
using System.Collections.Generic;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// The operation a file is open for in version control.
    /// </summary>
    public enum PerforceFileAction
    {
        /// <summary>
        /// The file is checked out for editing.
        /// </summary>
        Edit,

        /// <summary>
        /// The file is marked for add.
        /// </summary>
        Add,
    } // PerforceFileAction

    /// <summary>
    /// The version control state of one file.
    /// </summary>
    public interface IPerforceFileMetaData
    {
        #region Properties
        /// <summary>
        /// Gets the local path of the file.
        /// </summary>
        String LocalPath { get; }

        /// <summary>
        /// Gets a value indicating whether the file is mapped into the workspace.
        /// </summary>
        Boolean IsMapped { get; }

        /// <summary>
        /// Gets the head revision of the file; -1 when it has none.
        /// </summary>
        Int32 HeadRevision { get; }

        /// <summary>
        /// Gets the revision of the file in the workspace.
        /// </summary>
        Int32 HaveRevision { get; }

        /// <summary>
        /// Gets the operation the file is open for.
        /// </summary>
        PerforceFileAction Action { get; }
        #endregion
    } // IPerforceFileMetaData

    /// <summary>
    /// The version control service; inside <see cref="SuspendExceptionsScope"/> failures give null.
    /// </summary>
    public interface IPerforceService
    {
        #region Methods
        /// <summary>
        /// Gets the state of the specified files; files unknown to version control have no entry.
        /// </summary>
        IList<IPerforceFileMetaData> GetFileMetaData(IList<String> paths);

        /// <summary>
        /// Checks the specified files out for editing.
        /// </summary>
        void EditFiles(IList<String> paths);

        /// <summary>
        /// Marks the specified files for add.
        /// </summary>
        void AddFiles(IList<String> paths);

        /// <summary>
        /// Reverts the specified files.
        /// </summary>
        void RevertFiles(IList<String> paths);

        /// <summary>
        /// Reverts those of the specified files that have not changed.
        /// </summary>
        void RevertUnchangedFiles(IList<String> paths);

        /// <summary>
        /// Gets the latest revision of the specified files.
        /// </summary>
        void GetLatest(IList<String> paths);

        /// <summary>
        /// Starts a scope in which failures give null instead of throwing; disposing it ends the scope.
        /// </summary>
        IDisposable SuspendExceptionsScope();
        #endregion
    } // IPerforceService
} // LORVIVIO.Editor
