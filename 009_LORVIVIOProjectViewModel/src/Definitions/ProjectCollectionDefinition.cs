using System;
using System.Collections.Generic;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// Describes a collection type: its file extension and filter, and the project types it can hold.
    /// </summary>
    public abstract class ProjectCollectionDefinition
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="ProjectDefinitions"/> property.
        /// </summary>
        private readonly List<ProjectDefinition> _projectDefinitions = new List<ProjectDefinition>();
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets the collection file extension.
        /// </summary>
        public abstract string Extension { get; }

        /// <summary>
        /// Gets the file dialog filter for collection files.
        /// </summary>
        public abstract string Filter { get; }

        /// <summary>
        /// Gets the project types the collection can hold.
        /// </summary>
        public IReadOnlyList<ProjectDefinition> ProjectDefinitions
        {
            get { return _projectDefinitions; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Registers a project type.
        /// </summary>
        protected void AddProjectDefinition(ProjectDefinition definition)
        {
            _projectDefinitions.Add(definition);
        }
        #endregion // Methods
    } // ProjectCollectionDefinition
} // LORVIVIO.Project.ViewModel.Definitions
