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
        Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath);

        /// <summary>
        /// Shows an open file dialog for several files.
        /// </summary>
        Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String[] filePaths);

        /// <summary>
        /// Shows a save file dialog.
        /// </summary>
        Boolean ShowSaveFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath);

        /// <summary>
        /// Shows a save file dialog for any file type.
        /// </summary>
        Boolean ShowSaveFile(String initialDirectory, String fileName, out String filePath);

        /// <summary>
        /// Handles saving to a file that may be read-only, asking the user what to do; the path may be changed.
        /// </summary>
        Boolean HandleSavingOfReadOnlyFile(ref String filePath, ref Boolean readOnly);
        #endregion
    } // ICommonDialogService
} // LORVIVIO.Editor
