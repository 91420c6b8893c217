// Stand-in for the general framework (LORVIVIO.Editor): the common file dialog service contract.
using System;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Shows the common file dialogs.
    /// </summary>
    public interface ICommonDialogService
    {
        #region Methods
        /// <summary>
        /// Shows an open file dialog for one file.
        /// </summary>
        /// <returns>
        /// True if the user chose a file; otherwise, false.
        /// </returns>
        Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath);

        /// <summary>
        /// Shows an open file dialog for several files.
        /// </summary>
        /// <returns>
        /// True if the user chose files; otherwise, false.
        /// </returns>
        Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String[] filePaths);

        /// <summary>
        /// Shows a save file dialog.
        /// </summary>
        /// <returns>
        /// True if the user chose a path; otherwise, false.
        /// </returns>
        Boolean ShowSaveFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath);

        /// <summary>
        /// Shows a save file dialog for any file type.
        /// </summary>
        /// <returns>
        /// True if the user chose a path; otherwise, false.
        /// </returns>
        Boolean ShowSaveFile(String initialDirectory, String fileName, out String filePath);

        /// <summary>
        /// Handles saving to a file that may be read-only, asking the user what to do; the path
        /// may be changed.
        /// </summary>
        /// <param name="filePath">
        /// The path being saved to.
        /// </param>
        /// <param name="readOnly">
        /// Set to true when the user declined to overwrite, i.e. cancelled.
        /// </param>
        /// <returns>
        /// False when the file stays read-only and is not saved; otherwise, true.
        /// </returns>
        Boolean HandleSavingOfReadOnlyFile(ref String filePath, ref Boolean readOnly);
        #endregion
    } // ICommonDialogService
} // LORVIVIO.Editor
