using System;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// A file that holds project items; relative includes are resolved against its directory.
    /// </summary>
    public interface IProjectItemScope
    {
        /// <summary>
        /// Gets the directory of the file, or null while it has no path.
        /// </summary>
        string DirectoryPath { get; }

        /// <summary>
        /// Adds a new item of the specified type and include and returns it.
        /// </summary>
        ProjectItem AddNewProjectItem(string itemType, string include);

        /// <summary>
        /// Returns the first item with the specified include (case-insensitive), or null.
        /// </summary>
        ProjectItem Find(string include);

        /// <summary>
        /// Removes the specified item from this scope.
        /// </summary>
        void RemoveProjectItem(ProjectItem item);

        /// <summary>
        /// Returns the include, numbered if needed so that no item in this scope has it yet.
        /// </summary>
        string GetUniqueInclude(string include);

        /// <summary>
        /// Returns the file name, numbered before its extension if needed so that no item in this scope has it yet.
        /// </summary>
        string GetUniqueFilename(string fileName);
    } // IProjectItemScope
} // LORVIVIO.Project.Model
