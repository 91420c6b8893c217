using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;

namespace LORVIVIO.Project.ViewModel.Definitions
{
    /// <summary>
    /// Describes a project type: its file extension and filters, its template, and the node that
    /// shows it.
    /// </summary>
    public abstract class ProjectDefinition : IDefinition
    {
        #region Private Fields
        /// <summary>
        /// The item types that files added to such a project are matched against by extension.
        /// </summary>
        private readonly List<ProjectItemDefinition> _itemDefinitions = new List<ProjectItemDefinition>();
        #endregion // Private Fields

        #region Properties
        /// <summary>Gets the description.</summary>
        public abstract String Description { get; }

        /// <summary>Gets the default name of a new project.</summary>
        public abstract String DefaultName { get; }

        /// <summary>Gets the project file extension.</summary>
        public abstract String Extension { get; }

        /// <summary>Gets the file dialog filter for project files.</summary>
        public abstract String Filter { get; }

        /// <summary>Gets the icon.</summary>
        public abstract BitmapSource Icon { get; }

        /// <summary>Gets the name.</summary>
        public abstract String Name { get; }

        /// <summary>Gets the file dialog filter for adding existing items.</summary>
        public abstract String NewItemFilter { get; }

        /// <summary>Gets the template of a new project file.</summary>
        public abstract Byte[] Template { get; }

        /// <summary>Gets the type text.</summary>
        public abstract String Type { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates the node for a project of this type.
        /// </summary>
        public abstract ProjectNode CreateProjectNode();

        /// <summary>
        /// Replaces the variables of the template for a project at the path; false cancels.
        /// </summary>
        public virtual Boolean ReplaceVariables(ref Byte[] template, String fullPath)
        {
            return true;
        }

        /// <summary>
        /// Returns the item definition for files with the extension (case-insensitive), or null.
        /// </summary>
        public ProjectItemDefinition GetItemDefinition(String extension)
        {
            return _itemDefinitions.FirstOrDefault(d => String.Equals(d.Extension, extension, StringComparison.OrdinalIgnoreCase));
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
