// Stand-in for the general framework (LORVIVIO.Editor.Controls): folder picker remembering its last folder.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A folder picker that starts in the folder last chosen under the same history id.
    /// </summary>
    public class RsSelectFolderDialog
    {
        #region Private Fields
        /// <summary>
        /// The id under which the last chosen folder is remembered.
        /// </summary>
        private readonly Guid _historyId;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="RsSelectFolderDialog"/> class.
        /// </summary>
        public RsSelectFolderDialog(Guid historyId)
        {
            _historyId = historyId;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the text shown above the folder tree.
        /// </summary>
        public String Title { get; set; }

        /// <summary>
        /// Gets the folder the user chose.
        /// </summary>
        public String FileName { get; private set; }

        /// <summary>
        /// Gets the name of the settings list holding this dialog's last folder.
        /// </summary>
        private String HistoryName
        {
            get { return "SelectFolderHistory:" + _historyId.ToString("B"); }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Shows the dialog over the active window.
        /// </summary>
        public bool? ShowDialog()
        {
            using (Forms.FolderBrowserDialog dialog = new Forms.FolderBrowserDialog())
            {
                dialog.Description = this.Title;
                dialog.ShowNewFolderButton = true;
                IList<String[]> history = UserSettings.GetList(this.HistoryName);
                if (history.Count > 0)
                {
                    dialog.SelectedPath = history[0][0];
                }

                Forms.DialogResult result = dialog.ShowDialog(GetOwner());
                if (result != Forms.DialogResult.OK)
                {
                    return false;
                }

                this.FileName = dialog.SelectedPath;
                UserSettings.SetList(this.HistoryName, new[] { new[] { dialog.SelectedPath } });
                return true;
            }
        }

        /// <summary>
        /// Gets the active window of the application as a dialog owner, or null.
        /// </summary>
        private static Forms.IWin32Window GetOwner()
        {
            Window owner = RsMessageBox.ActiveWindow;
            return owner == null ? null : new OwnerWindow(new WindowInteropHelper(owner).Handle);
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// Wraps a WPF window handle for the Windows Forms dialog.
        /// </summary>
        private class OwnerWindow : Forms.IWin32Window
        {
            /// <summary>
            /// Initialises a new instance of the <see cref="OwnerWindow"/> class.
            /// </summary>
            public OwnerWindow(IntPtr handle)
            {
                this.Handle = handle;
            }

            /// <summary>
            /// Gets the window handle.
            /// </summary>
            public IntPtr Handle { get; private set; }
        } // OwnerWindow
        #endregion // Classes
    } // RsSelectFolderDialog
} // LORVIVIO.Editor.Controls
