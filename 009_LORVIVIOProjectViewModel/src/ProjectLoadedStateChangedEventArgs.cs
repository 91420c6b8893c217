using System;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Provides information about a project that has had its loaded state changed.
    /// </summary>
    public class ProjectLoadedStateChangedEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// The project that has had its loaded state changed.
        /// </summary>
        private ProjectNode _project;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectLoadedStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="project">
        /// The project that has had its loaded state changed.
        /// </param>
        public ProjectLoadedStateChangedEventArgs(ProjectNode project)
        {
            // The project is stored as given; the args carry no old or new state, so handlers must
            // read the current state from the project itself.
            _project = project;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the project that has had its loaded state changed.
        /// </summary>
        public ProjectNode Project
        {
            get { return _project; }
        }
        #endregion Properties
    } // LORVIVIO.Project.ViewModel.ProjectLoadedStateChangedEventArgs {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
