using System;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Provides information about a project that has failed to load.
    /// </summary>
    public class ProjectLoadFailedEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// The exception that has occured as a result of trying to load the project file.
        /// </summary>
        private Exception _exception;

        /// <summary>
        /// The project that failed to load.
        /// </summary>
        private ProjectNode _project;

        /// <summary>
        /// A value indicating whether this project load failed attempt was as a result of doing a reload.
        /// </summary>
        private bool _reloaded;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectLoadFailedEventArgs"/> class.
        /// </summary>
        /// <param name="project">
        /// The project that failed to load.
        /// </param>
        /// <param name="exception">
        /// The exception that has occured as a result of trying to load the project file.
        /// </param>
        /// <param name="reloaded">
        /// A value indicating whether this project load failed attempt was as a result of doing a reload.
        /// </param>
        public ProjectLoadFailedEventArgs(ProjectNode project, Exception exception, bool reloaded)
        {
            // None of the arguments is validated, so the project or the exception may be null.
            _project = project;
            _exception = exception;
            // Lets handlers tell a failed reload of an already open project apart from a failure
            // on first load.
            _reloaded = reloaded;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the exception that has occured as a result of trying to load the project file.
        /// </summary>
        public Exception Exception
        {
            get { return _exception; }
        }

        /// <summary>
        /// Gets the project that failed to load.
        /// </summary>
        public ProjectNode Project
        {
            get { return _project; }
        }

        /// <summary>
        /// Gets a value indicating whether this project load failed attempt was as a result of doing a reload.
        /// </summary>
        public bool Reloaded
        {
            // True only when the failed attempt came from a reload, as passed to the constructor.
            get { return _reloaded; }
        }
        #endregion Properties
    } // LORVIVIO.Project.ViewModel.ProjectLoadFailedEventArgs {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
