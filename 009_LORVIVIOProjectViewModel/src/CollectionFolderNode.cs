using System;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Project.Model;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A folder of the collection that groups projects and further collection folders.
    /// </summary>
    public class CollectionFolderNode : FolderNode
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CollectionFolderNode"/> class.
        /// </summary>
        public CollectionFolderNode(IHierarchyNode parent, ProjectItem item)
            : base(parent, item)
        {
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets a value indicating whether collection folders can be added to this folder.
        /// </summary>
        public override bool CanHaveCollectionFoldersAdded
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether projects can be added to this folder.
        /// </summary>
        public override bool CanHaveProjectsAdded
        {
            get { return true; }
        }

        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds a new collection folder "&lt;include&gt;\NewFolder" (made unique) under this one.
        /// </summary>
        public override IHierarchyNode AddNewFolder()
        {
            string include = Model.Scope.GetUniqueInclude(@"{0}\NewFolder".FormatInvariant(Model.Include));
            CollectionFolderNode node = new CollectionFolderNode(this, Model.Scope.AddNewProjectItem("Folder", include));
            AddChild(node);
            return node;
        }
        #endregion // Methods
    } // CollectionFolderNode
} // LORVIVIO.Project.ViewModel
