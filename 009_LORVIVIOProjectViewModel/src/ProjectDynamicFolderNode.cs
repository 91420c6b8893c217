using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.SharedCommands;

using Shlwapi = LORVIVIO.Interop.Microsoft.Windows.Shlwapi;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A project collection node that represents a project item that is a directory that is generated
    /// dynamically based off set criteria.
    /// </summary>
    public class ProjectDynamicFolderNode : FolderNode
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectDynamicFolderNode"/> class.
        /// </summary>
        /// <param name="parent">
        /// The parent node for this node.
        /// </param>
        /// <param name="model">
        /// The project item that defines the dynamic folder.
        /// </param>
        /// <param name="text">
        /// The text for this instance.
        /// </param>
        public ProjectDynamicFolderNode(IHierarchyNode parent, LORVIVIO.Project.Model.ProjectItem model, string text)
            : base(parent, model)
        {
            this.Text = text;
            this.Icon = ProjectIcons.DynamicFolder;
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets a value indicating whether new items can be added to the hierarchy on this node.
        /// </summary>
        public override bool CanHaveItemsAdded
        {
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be removed from the hierarchy.
        /// </summary>
        public override bool CanBeRemoved
        {
            // Only dynamic folders placed directly under a project can be removed; nested ones
            // cannot.
            get { return this.Parent is ProjectNode; }
        }

        /// <summary>
        /// Gets a value indicating whether new project folders can be added to the hierarchy on this node.
        /// </summary>
        public override bool CanHaveProjectFoldersAdded
        {
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether this node can be renamed.
        /// </summary>
        public override bool CanBeRenamed
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the bitmap source that contains the icon to use when the folder is expanded.
        /// </summary>
        public override BitmapSource ExpandedIcon
        {
            get { return ProjectIcons.DynamicOpenedFolder; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Creates a new dynamic folder node that is a child of this node.
        /// </summary>
        /// <param name="path">
        /// The path to be used as the folder to generate the dynamic folder based off.
        /// </param>
        /// <param name="filter">
        /// The semicolon separated list of file extensions that define what is added to the dynamic folder.
        /// </param>
        /// <param name="recursive">
        /// A value indicating whether this dynamic folder should be searched for files recursively.
        /// </param>
        /// <returns>
        /// The dynamic folder node that has been added this is a child of this node.
        /// </returns>
        public ProjectDynamicFolderNode AddNewDynamicFolder(string path, string filter, bool recursive)
        {
            LORVIVIO.Project.Model.Project projectModel = this.Model.Scope as LORVIVIO.Project.Model.Project;
            if (projectModel == null)
            {
                return null;
            }

            // The include is stored relative to the project file so the project stays valid if its
            // directory moves.
            string include = Shlwapi.MakeRelativeFromFileToDirectory(projectModel.FullPath, path);
            if (String.Equals(include, "."))
            {
                // A folder equal to the project directory comes back as "."; it is stored as an
                // empty include.
                include = String.Empty;
            }

            LORVIVIO.Project.Model.ProjectItem item = projectModel.AddNewProjectItem("DynamicFolder", include);
            // Filters and recursion are written as non-volatile metadata; recursive is stored as
            // the text "True" or "False".
            item.SetMetadata("Filters", filter, LORVIVIO.Project.Model.MetadataLevel.NonVolatile);
            item.SetMetadata("Recursive", recursive.ToString(), LORVIVIO.Project.Model.MetadataLevel.NonVolatile);

            ProjectDynamicFolderNode node = new ProjectDynamicFolderNode(this, item, Path.GetFileName(path));
            this.AddChild(node);
            // The parent is marked expandable because it now has at least one child.
            this.IsExpandable = true;
            return node;
        }

        /// <summary>
        /// Adds the new folder.
        /// </summary>
        /// <returns>
        /// The node that was created.
        /// </returns>
        public override IHierarchyNode AddNewFolder()
        {
            // The new folder's include is this folder's include plus a backslash and "NewFolder",
            // then made unique within the scope, e.g. "Src\NewFolder" may become a numbered
            // variant if taken.
            string include = "{0}\\{1}".FormatInvariant(this.Model.Include, "NewFolder");
            include = this.Model.Scope.GetUniqueInclude(include);
            LORVIVIO.Project.Model.ProjectItem item = this.Model.Scope.AddNewProjectItem("Folder", include);
            HierarchyNode node = new ProjectFolderNode(this, item);
            // A freshly made folder has no children, so it starts not expandable.
            node.IsExpandable = false;
            this.AddChild(node);
            this.IsExpandable = true;
            return node;
        }

        /// <summary>
        /// Allows the hierarchy node to do something when it is to be expanded. An example would be the
        /// static folder that creates the children dynamically just after it has been expanded for the first
        /// time, or a special folder that should update its information just before the items are shown.
        /// </summary>
        public override async void BeforeExpand()
        {
            // The base expansion runs first so the children it prepares are present before their
            // version-control state is queried.
            base.BeforeExpand();

            // File children are captured before awaiting so the list being updated matches the one
            // the metadata was requested for.
            List<FileNode> fileNodes = new List<FileNode>();
            foreach (IHierarchyNode child in this.GetChildren(false))
            {
                FileNode fileNode = child as FileNode;
                if (fileNode != null)
                {
                    fileNodes.Add(fileNode);
                }
            }

            // Control returns to the caller here; this method is async void, so exceptions after
            // this point are not observable by the caller.
            IList<IPerforceFileMetaData> metaData = await this.GetChildMetadataAsync();

            const StringComparison comparison = StringComparison.OrdinalIgnoreCase;
            foreach (FileNode child in fileNodes)
            {
                IPerforceFileMetaData matching = null;
                // With no version-control service the metadata is null and each child is updated
                // with null state.
                if (metaData != null)
                {
                    string filename = child.FullPath;
                    foreach (IPerforceFileMetaData data in metaData)
                    {
                        string localPath = data.LocalPath;
                        // Paths are matched ignoring case because Windows file paths are
                        // case-insensitive.
                        if (String.Equals(localPath, filename, comparison))
                        {
                            matching = data;
                            break;
                        }
                    }
                }
                // Children with no match still get an update, with null, so stale state is
                // cleared.
                child.UpdatePerforceState(matching);
            }
        }

        /// <summary>
        /// Obtains the perforce meta-data associated with the children of this project item.
        /// </summary>
        /// <returns>
        /// A task whose result is the collection of meta-data for all the child
        /// files.
        /// </returns>
        private async Task<IList<IPerforceFileMetaData>> GetChildMetadataAsync()
        {
            IPerforceService perforceService = ParentCollection.PerforceService;
            if (perforceService == null)
            {
                // Null here means no service, distinct from the empty list returned when there are
                // no files.
                return null;
            }

            List<string> filenames = new List<string>();
            foreach (IHierarchyNode child in this.GetChildren(false))
            {
                FileNode fileNode = child as FileNode;
                if (fileNode != null)
                {
                    filenames.Add(fileNode.FullPath);
                }
            }

            if (filenames.Count == 0)
            {
                return new List<IPerforceFileMetaData>();
            }

            // The service query runs on a background task so the UI thread is not blocked by
            // version-control calls.
            return await Task.Factory.StartNew(() =>
                {
                    // Exceptions from the service are suspended for the query, so failures show up
                    // as missing metadata rather than thrown errors.
                    using (perforceService.SuspendExceptionsScope())
                    {
                        return perforceService.GetFileMetaData(filenames);
                    }
                }
            );
        }
        #endregion Methods
    } // LORVIVIO.Project.ViewModel.ProjectDynamicFolderNode {Class}
} // LORVIVIO.Project.ViewModel {Namespace}
