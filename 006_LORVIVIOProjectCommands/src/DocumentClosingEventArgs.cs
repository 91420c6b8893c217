using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a document that is about to be closed.
    /// </summary>
    public class DocumentClosingEventArgs : DocumentEventArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentClosingEventArgs"/> class.
        /// </summary>
        public DocumentClosingEventArgs(DocumentItem document)
            : base(document)
        {
        }
        #endregion Constructors
    } // LORVIVIO.Project.Commands.DocumentClosingEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
