using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel.Definitions;

using Shlwapi = LORVIVIO.Interop.Microsoft.Windows.Shlwapi;

namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A project of the collection; its model is the collection's "Project" item, also the loaded project.
    /// </summary>
    public abstract class ProjectNode : FileNode, ISaveable
    {
        #region Private Fields
        /// <summary>
        /// The private field for the <see cref="Definition"/> property.
        /// </summary>
        private readonly ProjectDefinition _definition;

        /// <summary>
        /// The private field for the <see cref="Loaded"/> property.
        /// </summary>
        private bool _loaded;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectNode"/> class; see <see cref="SetParentAndModel"/>.
        /// </summary>
        protected ProjectNode(ProjectDefinition definition)
            : base(null, null)
        {
            _definition = definition;
            Icon = definition.Icon;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the definition of this project's type.
        /// </summary>
        public ProjectDefinition Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// Gets a value indicating whether the project file has been loaded.
        /// </summary>
        public bool Loaded
        {
            get { return _loaded; }
            private set { SetProperty(ref _loaded, value, "Loaded"); }
        }

        /// <summary>
        /// Gets or sets the project file path; a new path updates the collection's include and rebases includes.
        /// </summary>
        public override string FullPath
        {
            get { return base.FullPath; }
            set
            {
                string include = Include;
                ProjectModel.FullPath = value;
                if (!string.Equals(include, Include))
                {
                    Text = Path.GetFileNameWithoutExtension(value);
                    ModifiedScopeNode.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Gets the project file name.
        /// </summary>
        public string Filename
        {
            get { return Path.GetFileName(FullPath); }
        }

        /// <summary>
        /// Gets the path shown to the user when saving.
        /// </summary>
        public string FriendlySavePath
        {
            get { return Filename; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the project file is read-only.
        /// </summary>
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// Gets a value indicating whether the project has no file yet.
        /// </summary>
        public bool IsTemporaryFile
        {
            get { return string.IsNullOrEmpty(FullPath); }
        }

        /// <summary>
        /// Gets a value indicating whether the project can be saved: only when loaded.
        /// </summary>
        public override bool CanBeSaved
        {
            get { return Loaded; }
        }

        /// <summary>
        /// Gets a value indicating whether items can be added to the project.
        /// </summary>
        public override bool CanHaveItemsAdded
        {
            get { return Loaded; }
        }

        /// <summary>
        /// Gets a value indicating whether folders can be added to the project.
        /// </summary>
        public override bool CanHaveProjectFoldersAdded
        {
            get { return Loaded; }
        }

        /// <summary>
        /// Gets the model as the project it is.
        /// </summary>
        private LORVIVIO.Project.Model.Project ProjectModel
        {
            get { return (LORVIVIO.Project.Model.Project)Model; }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Places the node in the tree and gives it the collection's "Project" item.
        /// </summary>
        public void SetParentAndModel(IHierarchyNode parent, ProjectItem item)
        {
            ChangeParent(parent);
            Model = item;
            Text = Path.GetFileNameWithoutExtension(item.Include);
        }

        /// <summary>
        /// Loads the project file and builds the children; a failure is reported and leaves the node unloaded.
        /// </summary>
        public void Load()
        {
            Complete(Read(), false);
        }

        /// <summary>
        /// Reads the project file on a worker thread, then builds the children on the caller's.
        /// </summary>
        public async Task LoadAsync()
        {
            ProjectLoadException error = await Task.Run(() => Read());
            Complete(error, false);
        }

        /// <summary>
        /// Loads an unloaded project again.
        /// </summary>
        public void Reload()
        {
            Complete(Read(), true);
        }

        /// <summary>
        /// Drops the children and the project's content.
        /// </summary>
        public void Unload()
        {
            Items.Clear();
            ProjectModel.Unload();
            Loaded = false;
            IsModified = false;
            ParentCollection.OnProjectUnloaded(this);
        }

        /// <summary>
        /// Saves everything into one stream.
        /// </summary>
        public bool Save(Stream stream)
        {
            return Save(stream, MetadataLevel.All);
        }

        /// <summary>
        /// Saves the part of the project file that belongs to the given level.
        /// </summary>
        public bool Save(Stream stream, MetadataLevel level)
        {
            bool result = ProjectModel.Save(stream, level);
            if (result)
            {
                ParentCollection.OnProjectSaved(this);
            }

            return result;
        }

        /// <summary>
        /// Creates the content of the project properties document.
        /// </summary>
        public virtual object CreatePropertyContent(UndoEngine undoEngine)
        {
            return new ProjectPropertyContent(this, undoEngine);
        }

        /// <summary>
        /// Adds a new file item with the include under the parent node, and marks the project modified.
        /// </summary>
        public IHierarchyNode AddNewFile(IHierarchyNode parent, string include)
        {
            FileNode node = CreateFileNode(parent, ProjectModel.AddNewProjectItem("File", include));
            parent.AddChild(node);
            IsModified = true;
            return node;
        }

        /// <summary>
        /// Adds a new folder "NewFolder" (made unique) at the top of the project.
        /// </summary>
        public override IHierarchyNode AddNewFolder()
        {
            ProjectFolderNode node = new ProjectFolderNode(this, ProjectModel.AddNewProjectItem("Folder", ProjectModel.GetUniqueInclude("NewFolder")));
            AddChild(node);
            return node;
        }

        /// <summary>
        /// Adds a dynamic folder for the directory at the top of the project.
        /// </summary>
        public ProjectDynamicFolderNode AddNewDynamicFolder(string path, string filters, bool recursive)
        {
            // As for nested dynamic folders, the project's own directory is stored as "".
            string include = Shlwapi.MakeRelativeFromFileToDirectory(FullPath, path);
            ProjectItem item = ProjectModel.AddNewProjectItem("DynamicFolder", include == "." ? string.Empty : include);
            item.SetMetadata("Filters", filters, MetadataLevel.NonVolatile);
            item.SetMetadata("Recursive", recursive.ToString(), MetadataLevel.NonVolatile);
            ProjectDynamicFolderNode node = new ProjectDynamicFolderNode(this, item, Path.GetFileName(path));
            AddChild(node);
            return node;
        }

        /// <summary>
        /// Returns the named project property, or an empty string when it is not set.
        /// </summary>
        public string GetProperty(string name)
        {
            return ProjectModel.GetProperty(name);
        }

        /// <summary>
        /// Creates the node for a file item of this project type.
        /// </summary>
        public abstract FileNode CreateFileNode(IHierarchyNode parent, ProjectItem item);

        /// <summary>
        /// Returns the categories of items that can be added to this project.
        /// </summary>
        public abstract IReadOnlyList<ItemDefinitionCategory> GetDefinitionCategories();

        /// <summary>
        /// Creates the folders this project type always shows.
        /// </summary>
        protected abstract IList<CoreFolderNode> CreateCoreFolders();

        /// <summary>
        /// Called after the project has been loaded and its children built.
        /// </summary>
        protected virtual void PostLoad()
        {
        }

        /// <summary>
        /// Reads the project file into the model; returns the load error, or null.
        /// </summary>
        private ProjectLoadException Read()
        {
            try
            {
                ProjectModel.Load(FullPath);
                return null;
            }
            catch (ProjectLoadException ex)
            {
                return ex;
            }
        }

        /// <summary>
        /// Builds the children after a read and reports the result to the collection.
        /// </summary>
        private void Complete(ProjectLoadException error, bool reloaded)
        {
            ProjectCollectionNode collection = ParentCollection;
            if (error != null)
            {
                collection.OnProjectFailed(this, error, reloaded);
                return;
            }

            Items.Clear();
            foreach (CoreFolderNode folder in CreateCoreFolders())
            {
                AddChild(folder);
            }

            // Folders first, so that every item can be put in the folder its filter names.
            Dictionary<string, HierarchyNode> folders = new Dictionary<string, HierarchyNode>(StringComparer.OrdinalIgnoreCase);
            List<HierarchyNode> nodes = new List<HierarchyNode>();
            foreach (ProjectItem item in ProjectModel.Items)
            {
                HierarchyNode node = CreateNode(item);
                if (node is FolderNode && !folders.ContainsKey(item.Include))
                {
                    folders.Add(item.Include, node);
                }

                nodes.Add(node);
            }

            foreach (HierarchyNode node in nodes)
            {
                HierarchyNode folder;
                string filter = node.Model.GetMetadata("Filter");
                IHierarchyNode parent = filter != null && folders.TryGetValue(filter, out folder) && folder != node ? folder : this;
                node.ChangeParent(parent);
                parent.AddChild(node);
            }

            PostLoad();
            Loaded = true;
            collection.OnProjectLoaded(this);
            if (reloaded)
            {
                collection.OnProjectReloaded(this);
            }
        }

        /// <summary>
        /// Creates the node for an item of the project file.
        /// </summary>
        private HierarchyNode CreateNode(ProjectItem item)
        {
            switch (item.ItemType)
            {
                case "Folder":
                    return new ProjectFolderNode(this, item);
                case "DynamicFolder":
                    return new ProjectDynamicFolderNode(this, item, Path.GetFileName(item.GetMetadata("FullPath")));
                default:
                    return CreateFileNode(this, item);
            }
        }
        #endregion // Methods
    } // ProjectNode
} // LORVIVIO.Project.ViewModel
