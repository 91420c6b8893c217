using System;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// The content of a project properties document: editable name/value pairs, written back on apply.
    /// </summary>
    public class ProjectPropertyContent : IProjectPropertyContent
    {
        #region Private Fields
        /// <summary>
        /// The project whose properties are edited.
        /// </summary>
        private readonly ProjectNode _project;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectPropertyContent"/> class.
        /// </summary>
        public ProjectPropertyContent(ProjectNode project)
        {
            _project = project;
            Properties = ((LORVIVIO.Project.Model.Project)project.Model).Properties
                .Select(p => new Property { Name = p.Key, Value = p.Value }).ToList();
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the properties being edited.
        /// </summary>
        public IReadOnlyList<Property> Properties { get; private set; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Writes the edited values to the project and marks it modified when one changed.
        /// </summary>
        public void ApplyProperties()
        {
            LORVIVIO.Project.Model.Project model = (LORVIVIO.Project.Model.Project)_project.Model;
            foreach (Property property in Properties.Where(p => !String.Equals(model.GetProperty(p.Name), p.Value)))
            {
                model.SetProperty(property.Name, property.Value);
                _project.IsModified = true;
            }
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// One editable project property.
        /// </summary>
        public sealed class Property
        {
            /// <summary>
            /// Gets or sets the property name.
            /// </summary>
            public String Name { get; set; }

            /// <summary>
            /// Gets or sets the property value.
            /// </summary>
            public String Value { get; set; }
        } // Property
        #endregion // Classes
    } // ProjectPropertyContent
} // LORVIVIO.Project.ViewModel
