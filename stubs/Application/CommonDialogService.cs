// Stand-in for the general framework (LORVIVIO.Editor): the default common file dialog service.
using System;
using System.IO;
using System.Windows;
using LORVIVIO.Editor.Controls;
using Microsoft.Win32;

namespace LORVIVIO.Editor
{
    /// <summary>
    /// Shows the standard open and save file dialogs over the active window.
    /// </summary>
    public class CommonDialogService : ICommonDialogService
    {
        #region Methods
        /// <summary>
        /// Shows an open file dialog for one file.
        /// </summary>
        public virtual Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath)
        {
            return Show(new OpenFileDialog(), initialDirectory, fileName, filter, filterIndex, out filePath);
        }

        /// <summary>
        /// Shows an open file dialog for several files.
        /// </summary>
        public virtual Boolean ShowOpenFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String[] filePaths)
        {
            OpenFileDialog dialog = new OpenFileDialog { Multiselect = true };
            String first;
            Boolean chosen = Show(dialog, initialDirectory, fileName, filter, filterIndex, out first);
            filePaths = chosen ? dialog.FileNames : null;
            return chosen;
        }

        /// <summary>
        /// Shows a save file dialog.
        /// </summary>
        public virtual Boolean ShowSaveFile(String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath)
        {
            return Show(new SaveFileDialog(), initialDirectory, fileName, filter, filterIndex, out filePath);
        }

        /// <summary>
        /// Shows a save file dialog offering the extension of the given file name, or any file.
        /// </summary>
        public virtual Boolean ShowSaveFile(String initialDirectory, String fileName, out String filePath)
        {
            String filter = "All Files (*.*)|*.*";
            String extension = Path.GetExtension(fileName ?? String.Empty);
            if (!String.IsNullOrEmpty(extension))
            {
                filter = String.Format("{0} Files (*{0})|*{0}|{1}", extension, filter);
            }

            return this.ShowSaveFile(initialDirectory, fileName, filter, 1, out filePath);
        }

        /// <summary>
        /// Asks whether to overwrite a read-only target file, save elsewhere, or cancel.
        /// </summary>
        public virtual Boolean HandleSavingOfReadOnlyFile(ref String filePath, ref Boolean readOnly)
        {
            FileInfo info = new FileInfo(filePath);
            if (!info.Exists || !info.IsReadOnly)
            {
                readOnly = false;
                return true;
            }

            IMessageBox messageBox = new MessageBoxService().CreateMessageBox();
            messageBox.Text = String.Format("The file '{0}' is read-only.", filePath);
            messageBox.AddButton("Overwrite", 1, true, false);
            messageBox.AddButton("Save As...", 2, false, false);
            messageBox.AddButton("Cancel", 3, false, true);
            Int64 choice = messageBox.ShowMessageBox();
            if (choice == 1)
            {
                try
                {
                    info.IsReadOnly = false;
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    return false;
                }

                readOnly = false;
                return true;
            }

            String newPath;
            if (choice == 2 && this.ShowSaveFile(info.DirectoryName, info.Name, out newPath))
            {
                filePath = newPath;
                return this.HandleSavingOfReadOnlyFile(ref filePath, ref readOnly);
            }

            readOnly = true;
            return true;
        }

        /// <summary>
        /// Sets up and shows a file dialog over the active window.
        /// </summary>
        private static Boolean Show(FileDialog dialog, String initialDirectory, String fileName, String filter, Int32 filterIndex, out String filePath)
        {
            dialog.InitialDirectory = initialDirectory ?? String.Empty;
            dialog.FileName = fileName ?? String.Empty;
            if (!String.IsNullOrEmpty(filter))
            {
                dialog.Filter = filter;
                dialog.FilterIndex = filterIndex;
            }

            Window owner = RsMessageBox.ActiveWindow;
            Boolean chosen = (owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner)) == true;
            filePath = chosen ? dialog.FileName : null;
            return chosen;
        }
        #endregion
    } // CommonDialogService
} // LORVIVIO.Editor
