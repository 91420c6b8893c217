using System;
using System.Collections.Generic;
using System.Linq;
using LORVIVIO.Editor.Model;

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
        /// Initialises a new instance of the <see cref="ProjectPropertyContent"/> class; edits are recorded in the undo engine.
        /// </summary>
        public ProjectPropertyContent(ProjectNode project, UndoEngine undoEngine)
        {
            _project = project;
            Properties = ((LORVIVIO.Project.Model.Project)project.Model).Properties
                .Select(p => new Property(p.Key, p.Value, undoEngine)).ToList();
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
            foreach (Property property in Properties.Where(p => !string.Equals(model.GetProperty(p.Name), p.Value)))
            {
                model.SetProperty(property.Name, property.Value);
                _project.IsModified = true;
            }
        }
        #endregion // Methods

        #region Classes
        /// <summary>
        /// One editable project property; a changed value is recorded for undo.
        /// </summary>
        public sealed class Property : ModelBase
        {
            /// <summary>
            /// The private field for the <see cref="Value"/> property.
            /// </summary>
            private string _value;

            /// <summary>
            /// Initialises a new instance of the <see cref="Property"/> class.
            /// </summary>
            public Property(string name, string value, UndoEngine undoEngine)
            {
                Name = name;
                _value = value;
                UndoEngine = undoEngine;
            }

            /// <summary>
            /// Gets or sets the property name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the property value.
            /// </summary>
            public string Value
            {
                get { return _value; }
                set { SetProperty(ref _value, value, "Value"); }
            }

            /// <summary>
            /// Creates a copy of this property.
            /// </summary>
            public override object DeepClone()
            {
                return new Property(Name, _value, UndoEngine);
            }
        } // Property
        #endregion // Classes
    } // ProjectPropertyContent
} // LORVIVIO.Project.ViewModel
