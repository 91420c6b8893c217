using System;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// A collection file: "Project" items (each a loadable <see cref="Project"/>) and "Folder" items.
    /// </summary>
    public class ProjectCollection : Project
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectCollection"/> class, empty and without a path.
        /// </summary>
        public ProjectCollection()
        {
        }
        #endregion // Constructors
    } // ProjectCollection
} // LORVIVIO.Project.Model
