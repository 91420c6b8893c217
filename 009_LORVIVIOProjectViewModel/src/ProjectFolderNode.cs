using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LORVIVIO.Editor;
using LORVIVIO.Base.Extensions;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Project folder node.
    /// </summary>
    public class ProjectFolderNode : FolderNode
    {
        #region Constructor(s)

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectFolderNode"/> class.
        /// </summary>
        /// <param name="parent">
        /// The parent node of the project folder node being created.
        /// </param>
        /// <param name="model">
        /// The project model for this project folder.
        /// </param>
        public ProjectFolderNode(IHierarchyNode parent, Model.ProjectItem model)
            : base(parent, model)
        {
        }
        #endregion // Constructor(s)

        #region Properties

        /// <summary>
        /// Gets a value indicating whether items can be added to this node.
        /// </summary>
        /// <returns>
        /// True if items can be added to this node; otherwise, false.
        /// </returns>
        public override bool CanHaveItemsAdded
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be removed.
        /// </summary>
        /// <returns>
        /// True if this node can be removed; otherwise, false.
        /// </returns>
        public override bool CanBeRemoved
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can have folders added
        /// to it.
        /// </summary>
        /// <returns>
        /// True if folders can be added to this node; otherwise, false.
        /// </returns>
        public override bool CanHaveProjectFoldersAdded
        {
            get { return true; }
        }
        # endregion // Properties

        #region Methods

        /// <summary>
        /// Adds a new folder to this hierarchy node and returns it.
        /// </summary>
        /// <returns>
        /// The new folder that has been added to this node.
        /// </returns>
        public override IHierarchyNode AddNewFolder()
        {
            string newVirtualPath = @"{0}\{1}".FormatInvariant(Model.Include, "NewFolder");
            // Makes the include unique within the scope, so a second new folder does not reuse an
            // existing "NewFolder" path.
            newVirtualPath = Model.Scope.GetUniqueInclude(newVirtualPath);

            Model.ProjectItem newModel = Model.Scope.AddNewProjectItem("Folder", newVirtualPath);
            ProjectFolderNode newNode = new ProjectFolderNode(this, newModel);
            // A new folder has no children yet, so it cannot be expanded.
            newNode.IsExpandable = false;
            AddChild(newNode);

            // This folder now has at least one child, so it can be expanded.
            IsExpandable = true;
            return newNode;
        }

        /// <summary>
        /// Method that is called just before this node is expanded so that it
        /// can initialise its children etc.
        /// </summary>
        public override async void BeforeExpand()
        {
            base.BeforeExpand();

            // Get a list of all the file hierarchynodes.
            List<FileNode> fileNodes = new List<FileNode>();
            // The file nodes to update are collected before the await, so children added while the
            // query runs are not updated.
            foreach (IHierarchyNode child in GetChildren(false))
            {
                FileNode fileNode = child as FileNode;
                if (fileNode != null)
                {
                    fileNodes.Add(fileNode);
                }
            }

            // Get the perforce file metadata for all the child files.
            IList<IPerforceFileMetaData> childrenMetaData = await GetChildMetadataAsync();

            // Update all nodes to use the new data.
            StringComparison comparisonStringency = StringComparison.OrdinalIgnoreCase;
            // Every file node is updated, including those with no matching entry, which receive
            // null.
            foreach (FileNode fileNode in fileNodes)
            {
                IPerforceFileMetaData foundMetaData = null;
                if (childrenMetaData != null)
                {
                    string localFilePath = fileNode.FullPath;
                    foreach (IPerforceFileMetaData metaData in childrenMetaData)
                    {
                        string childLocalFilePath = metaData.LocalPath;
                        // Paths are matched case-insensitively, and the first matching entry is
                        // used.
                        if (String.Equals(childLocalFilePath, localFilePath, comparisonStringency))
                        {
                            foundMetaData = metaData;
                            break;
                        }
                    }
                }

                fileNode.UpdatePerforceState(foundMetaData);
            }
        }

        private async Task<IList<IPerforceFileMetaData>> GetChildMetadataAsync()
        {
            IPerforceService perforceService = ParentCollection.PerforceService;
            if (perforceService == null)
            {
                // With no service there is no metadata, and every file node is then updated with
                // null.
                return null;
            }

            List<string> filenames = new List<string>();
            List<FileNode> fileNodes = new List<FileNode>();
            foreach (IHierarchyNode child in GetChildren(false))
            {
                FileNode fileNode = child as FileNode;
                if (fileNode != null)
                {
                    filenames.Add(fileNode.FullPath);
                    fileNodes.Add(fileNode);
                }
            }

            if (filenames.Count == 0)
            {
                // With no child files no query is made; an empty list is returned rather than
                // null.
                return new List<IPerforceFileMetaData>();
            }

            Func<IList<IPerforceFileMetaData>> retrieveFunc =
                () =>
                {
                    // The query runs inside the service's suppressed-exceptions scope, which is
                    // disposed even if the call throws.
                    using (perforceService.SuspendExceptionsScope())
                    {
                        return perforceService.GetFileMetaData(filenames);
                    }
                };

            // Runs the blocking metadata query on a thread-pool thread; when BeforeExpand is
            // called on the UI thread, the await resumes there, so the node updates happen on the
            // UI thread.
            return await Task.Factory.StartNew(retrieveFunc);
        }
        #endregion
    }

} // LORVIVIO.Project.ViewModel namespace
