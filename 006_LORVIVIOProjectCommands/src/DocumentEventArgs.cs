using System;
using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a document that has been opened.
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentEventArgs"/> class.
        /// </summary>
        public DocumentEventArgs(DocumentItem document)
        {
        }
        #endregion Constructors
    } // LORVIVIO.Project.Commands.DocumentEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
