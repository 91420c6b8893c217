using System;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// Describes a project type: its file extension and filters, its template, and the node that shows it.
    /// </summary>
    public abstract class ProjectDefinition : FileDefinitionBase
    {
        #region Private Fields
        /// <summary>
        /// The item types that files added to such a project are matched against by extension.
        /// </summary>
        private readonly List<ProjectItemDefinition> _itemDefinitions = new List<ProjectItemDefinition>();
        #endregion // Private Fields

        #region Properties
        /// <summary>
        /// Gets the file dialog filter for project files.
        /// </summary>
        public abstract string Filter { get; }

        /// <summary>
        /// Gets the file dialog filter for adding existing items.
        /// </summary>
        public abstract string NewItemFilter { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates the node for a project of this type.
        /// </summary>
        public abstract ProjectNode CreateProjectNode();

        /// <summary>
        /// Returns the item definition for files with the extension (case-insensitive), or null.
        /// </summary>
        public ProjectItemDefinition GetItemDefinition(string extension)
        {
            return _itemDefinitions.FirstOrDefault(d => string.Equals(d.Extension, extension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Registers an item definition for <see cref="GetItemDefinition"/>.
        /// </summary>
        protected void AddItemDefinition(ProjectItemDefinition definition)
        {
            _itemDefinitions.Add(definition);
        }
        #endregion // Methods
    } // ProjectDefinition
} // LORVIVIO.Project.ViewModel.Definitions
