using System;
using System.Collections.Generic;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A node of the project explorer tree: the collection, its folders and projects, and their contents.
    /// </summary>
    public interface IHierarchyNode : IViewModel
    {
        #region Properties
        /// <summary>
        /// Gets the display text.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets the parent node, or null at the top.
        /// </summary>
        IHierarchyNode Parent { get; }

        /// <summary>
        /// Gets the project this node belongs to (the node itself for a project), or null.
        /// </summary>
        ProjectNode ParentProject { get; }

        /// <summary>
        /// Gets the project item this node shows, or null.
        /// </summary>
        ProjectItem ProjectItem { get; }

        /// <summary>
        /// Gets the scope (project or collection) that holds this node's item.
        /// </summary>
        IProjectItemScope ProjectItemScope { get; }

        /// <summary>
        /// Gets the node to mark modified when this node's item changes.
        /// </summary>
        IHierarchyNode ModifiedScopeNode { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this node has unsaved changes.
        /// </summary>
        bool IsModified { get; set; }

        /// <summary>
        /// Gets the include of this node's item, or null.
        /// </summary>
        string Include { get; }

        /// <summary>
        /// Gets a value indicating whether this node can be saved.
        /// </summary>
        bool CanBeSaved { get; }

        /// <summary>
        /// Gets a value indicating whether collection folders can be added to this node.
        /// </summary>
        bool CanHaveCollectionFoldersAdded { get; }

        /// <summary>
        /// Gets a value indicating whether project folders can be added to this node.
        /// </summary>
        bool CanHaveProjectFoldersAdded { get; }

        /// <summary>
        /// Gets a value indicating whether project items can be added to this node.
        /// </summary>
        bool CanHaveItemsAdded { get; }

        /// <summary>
        /// Gets a value indicating whether projects can be added to this node.
        /// </summary>
        bool CanHaveProjectsAdded { get; }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds the specified child node.
        /// </summary>
        bool AddChild(IHierarchyNode child);

        /// <summary>
        /// Removes the specified child node; false when it is not a child.
        /// </summary>
        bool RemoveChild(IHierarchyNode child);

        /// <summary>
        /// Adds a new folder under this node and returns it.
        /// </summary>
        IHierarchyNode AddNewFolder();

        /// <summary>
        /// Returns the child nodes, and all their descendants when recursive.
        /// </summary>
        IEnumerable<IHierarchyNode> GetChildren(bool recursive);

        /// <summary>
        /// Returns the child nodes whose items are in the same scope as this node's.
        /// </summary>
        IEnumerable<IHierarchyNode> GetChildrenInSameScope(bool recursive);

        /// <summary>
        /// Returns the node at or under this one with the specified full path, or null.
        /// </summary>
        IHierarchyNode FindNodeWithFullPath(string fullPath);
        #endregion // Methods
    } // IHierarchyNode
} // LORVIVIO.Project.ViewModel
