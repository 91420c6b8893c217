using System;
using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides information about a document that has been opened.
    /// </summary>
    public class DocumentEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// The document the event is about.
        /// </summary>
        private DocumentItem _document;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="DocumentEventArgs"/> class.
        /// </summary>
        /// <param name="document">
        /// The document the event is about.
        /// </param>
        public DocumentEventArgs(DocumentItem document)
        {
            _document = document;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the document the event is about.
        /// </summary>
        public DocumentItem Document
        {
            get { return _document; }
        }
        #endregion Properties
    } // LORVIVIO.Project.Commands.DocumentEventArgs {Class}
} // LORVIVIO.Project.Commands {Namespace}
