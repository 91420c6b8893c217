using System;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Provides information about an item that has been opened from the project window.
    /// </summary>
    public class ProjectOpenedEventArgs : EventArgs
    {
        #region Fields
        /// <summary>
        /// The file system path that has been opened from the project window.
        /// </summary>
        private string _fullPath;

        /// <summary>
        /// The project that the file the was opened was in.
        /// </summary>
        private ProjectNode _project;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectOpenedEventArgs"/> class.
        /// </summary>
        /// <param name="project">
        /// The project that the file the was opened was in.
        /// </param>
        /// <param name="fullPath">
        /// The file system path that has been opened from the project window.
        /// </param>
        public ProjectOpenedEventArgs(ProjectNode project, string fullPath)
        {
            // Neither argument is checked, so either may be null; handlers cannot assume a project
            // or a path is present.
            _fullPath = fullPath;
            _project = project;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the file system path that has been opened from the project window.
        /// </summary>
        public string FullPath
        {
            // The path is given exactly as passed in; no normalising is done here.
            get { return _fullPath; }
        }

        /// <summary>
        /// Gets the project that the file the was opened was in.
        /// </summary>
        public ProjectNode Project
        {
            get { return _project; }
        }
        #endregion Properties
    } // LORVIVIO.Project.ViewModel.ProjectOpenedEventArgs {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
