using LORVIVIO.Base.Logging.Universal;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// What a content controller needs to create the content of a document.
    /// </summary>
    public class CreateContentArgs
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CreateContentArgs"/> class.
        /// </summary>
        public CreateContentArgs(IUniversalLog log, ViewSite viewSite, UndoEngine undoEngine)
        {
            Log = log;
            ViewSite = viewSite;
            UndoEngine = undoEngine;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the log that content creation reports errors and warnings to.
        /// </summary>
        public IUniversalLog Log { get; private set; }

        /// <summary>
        /// Gets the view site the document opens in.
        /// </summary>
        public ViewSite ViewSite { get; private set; }

        /// <summary>
        /// Gets the undo engine of the document.
        /// </summary>
        public UndoEngine UndoEngine { get; private set; }
        #endregion // Properties
    } // CreateContentArgs
} // LORVIVIO.Project.ViewModel
