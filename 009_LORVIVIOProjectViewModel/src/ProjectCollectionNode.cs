/*
 * A tree-view model for a project collection: it builds folder and project child nodes from the
 * model's "Project" and "Folder" items, tracks the selection handed to it, and saves and loads
 * both the collection and a hidden ".docstates" XML sidecar listing the documents that were open.
 * Load runs in a fixed order. It loads the model, reads the sidecar, rebuilds the node tree
 * through Reload, loads each project, sets Loaded, raises ProjectCollectionLoaded, and then starts
 * a background source-control refresh. Project nodes report back through the OnProject* handlers,
 * which keep _projectCount and the "Collection '…' (n projects)" display text current. The
 * source-control metadata for the collection file and its direct file children sets the overlay
 * and state icons, and those icon changes are pushed onto the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Editor.Controls.Perforce;
using LORVIVIO.Editor.View;
using LORVIVIO.Project.ViewModel.Definitions;
using LORVIVIO.Project.Model;


namespace LORVIVIO.Project.ViewModel
{
    
    
    /// <summary>
    /// 
    /// </summary>
    public class ProjectCollectionNode : 
        ViewModelBase<ProjectCollection>, 
        ITreeDisplayItem, 
        IDisplayItemWithState,
        IHierarchyNode, 
        INotifyPropertyChanged, 
        ISaveableDocument
    {
        #region Events
        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<bool>> LoadedStateChanged;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ProjectLoadedStateChangedEventArgs> ProjectLoaded;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ProjectLoadedStateChangedEventArgs> ProjectUnloaded;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ProjectLoadFailedEventArgs> ProjectFailed;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<ProjectLoadedStateChangedEventArgs> ProjectSaved;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<EventArgs> ProjectCollectionLoaded;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<EventArgs> ProjectCollectionSaved;

        /// <summary>
        /// 
        /// </summary>
        public event EventHandler Saved;
        #endregion // Events

        #region Fields
        /// <summary>
        /// 
        /// </summary>
        private ProjectCollectionDefinition _definition;

        /// <summary>
        /// The private field used for the <see cref="IsExpandable"/> property.
        /// </summary>
        private bool _isExpandable;

        /// <summary>
        /// The private field used for the <see cref="IsReadOnly"/> property.
        /// </summary>
        private bool _isReadOnly;

        /// <summary>
        /// The private collection of items that hold the items that this collection contains.
        /// </summary>
        private ObservableCollection<IHierarchyNode> _items;

        /// <summary>
        /// 
        /// </summary>
        private int _projectCount;

        /// <summary>
        /// The private field used for the <see cref="OverlayIcon"/> property.
        /// </summary>
        private BitmapSource _overlayIcon;

        /// <summary>
        /// The private field used for the <see cref="StateIcon"/> property.
        /// </summary>
        private BitmapSource _stateIcon;

        /// <summary>
        /// 
        /// </summary>
        private IPerforceService _perforceService;

        /// <summary>
        /// The private field used for the <see cref="IsModified"/> property.
        /// </summary>
        private bool _isModified;

        /// <summary>
        /// The private field used for the <see cref="Loaded"/> property.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// The private field used for the <see cref="IsTemporaryFile"/> property.
        /// </summary>
        private bool _isTemporaryFile;

        /// <summary>
        /// The private field used for the <see cref="SelectedItems"/> property.
        /// </summary>
        private List<IHierarchyNode> _selectedItems;

        /// <summary>
        /// The private field used for the <see cref="Name"/> property.
        /// </summary>
        private String _name;

        /// <summary>
        /// 
        /// </summary>
        private Dictionary<String, String> _documentStates = new Dictionary<String, String>();

        /// <summary>
        /// The documents that were opened when this collection was last closed, with their index.
        /// </summary>
        private Dictionary<String, int> _previouslyOpenedDocuments = new Dictionary<String, int>();
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectCollectionNode"/> class.
        /// </summary>
        public ProjectCollectionNode(ProjectCollectionDefinition definition)
            : base(new ProjectCollection())
        {
            // The definition supplies ProjectDefinitions, which CreateProject uses to choose a
            // node type by file extension, and Extension, which FriendlySavePath uses before the
            // collection has a path.
            this._definition = definition;
            // The list is created once here and afterwards only cleared or edited, never replaced,
            // so any holder of the Items reference keeps seeing the current children.
            this._items = new ObservableCollection<IHierarchyNode>();
            // Counts projects that reported through OnProjectLoaded, minus those that reported
            // through OnProjectUnloaded; UpdateText shows it in the node text.
            this._projectCount = 0;
            Icon = ProjectIcons.GenericProjectCollection;
            // A new collection node starts expandable so its project and folder children can be
            // shown.
            _isExpandable = true;
        }
        #endregion // Constructors

        #region ITreeDisplayItem Implementation
        /// <summary>
        /// 
        /// </summary>
        public BitmapSource OverlayIcon
        {
            get { return _overlayIcon; }
            protected set
            {
                SetProperty(ref _overlayIcon, value, "OverlayIcon");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public BitmapSource StateIcon
        {
            get { return _stateIcon; }
            protected set
            {
                SetProperty(ref _stateIcon, value, "StateIcon");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public virtual String StateToolTipText
        {
            // A collection has no tooltip for its state icon.
            get { return null; }
        }

        /// <summary>
        /// 
        /// </summary>
        public BitmapSource ExpandedIcon
        {
            // Returning null means no separate icon is supplied for the expanded state.
            get { return null; }
        }
        #endregion // ITreeDisplayItem Implementation

        #region Collection Properties
        /// <summary>
        /// 
        /// </summary>
        public bool CanBeRemoved
        {
            get { return false; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool CanHaveCollectionFoldersAdded
        {
            get { return true; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool CanHaveProjectFoldersAdded
        {
            get { return false; }
        }

        /// <summary>
        /// 
        /// </summary>
        public ProjectCollectionDefinition Definition
        {
            get { return _definition; }
        }

        /// <summary>
        /// 
        /// </summary>
        public String Filename
        {
            // Filename is the same value as the display Text, so setting it replaces the
            // "Collection '…' (n projects)" text until the next UpdateText call.
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>
        /// 
        /// </summary>
        public String FullPath
        {
            // The getter tolerates a missing model by returning an empty string; IsTemporaryFile
            // and FindNodeWithFullPath rely on this getter.
            get { return (Model == null ? String.Empty : Model.FullPath); }
            set
            {
                // An unchanged path returns early, so the display text is rebuilt only when the
                // path really changes.
                if (String.Equals(Model.FullPath, value))
                    return;
                Model.FullPath = value;
                UpdateText();
            }
        }
        #endregion // Collection Properties

        #region IViewModel Implementation
        /// <summary>
        /// Gets or sets a value indicating whether this node can be expanded.
        /// </summary>
        public bool IsExpandable
        {
            get { return _isExpandable; }
            set
            {
                SetProperty(ref this._isExpandable, value, "IsExpandable");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this project collection is read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return this._isReadOnly;
            }
            set
            {
                this.SetProperty(ref this._isReadOnly, value, "IsReadOnly");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this collection is considered to be a temporary file.
        /// </summary>
        public bool IsTemporaryFile
        {
            get
            {
                if (_isTemporaryFile || FullPath.StartsWith(Path.GetTempPath()))
                    return true;
                else
                    return false;
            }
            set
            {
                // Setting false clears only the flag; a path under the temp folder still makes the
                // getter return true.
                _isTemporaryFile = value;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public IPerforceService PerforceService
        {
            get { return _perforceService; }
            set
            {
                _perforceService = value;
            }
        }

        /// <summary>
        /// List of documents that we need to reopen.
        /// </summary>
        public IEnumerable<String> PreviouslyOpenedDocuments
        {
            // Entries are returned in ascending order of their saved index, e.g. {"b.txt":2,
            // "a.txt":0} yields "a.txt", then "b.txt". Load fills the dictionary from the sidecar
            // and Unload clears it.
            get { return _previouslyOpenedDocuments.OrderBy(kvp => kvp.Value).Select(kvp => kvp.Key); }
        }

        /// <summary>
        /// Gets the undo engine that this editor uses.
        /// </summary>
        public UndoEngine UndoEngine
        {
            // A collection node has no undo engine of its own.
            get { return null; }
        }
        #endregion // IViewModel Implementation

        #region ISaveableDocument Implementation
        /// <summary>
        /// Gets a value indicating whether this item can be saved.
        /// </summary>
        public bool CanBeSaved
        {
            get { return true; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool CanHaveProjectsAdded
        {
            get { return true; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool CanHaveItemsAdded
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the path that will be displayed to the user.
        /// </summary>
        public String FriendlySavePath
        {
            get
            {
                {
                    // With no path yet, the name and the definition's extension are joined with no
                    // separator, so Extension must carry its own dot. Once a path exists, only its
                    // file-name part is shown.
                    if (Model.FullPath == null)
                        return (Name + Definition.Extension);
                    else
                        return Path.GetFileName(Model.FullPath);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this item can have folders added to it.
        /// </summary>
        public bool CanHaveFoldersAdded
        {
            get { return true; }
        }
        #endregion // ISaveableDocument Implementation

        #region IHierarchyNode Implementation
        /// <summary>
        /// Gets a value indicating whether this hierarchy node expands when the mouse is double
        /// clicked.
        /// </summary>
        public bool ExpandOnDoubleClick
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the file system path that is associated with this node.
        /// </summary>
        public String Include
        {
            get { return null; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsSelected
        {
            get
            {
                // The node is selected only when it is the one and only selected item; a
                // multi-selection that includes it returns false.
                if (_selectedItems == null)
                    return false;
                if (_selectedItems.Count != 1)
                    return false;

                return Object.ReferenceEquals(_selectedItems[0], this);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this hierarchy node is virtual. i.e. it isn't directly
        /// represented on disk.
        /// </summary>
        public bool IsVirtual
        {
            get { return false; }
        }
        #endregion // IHierarchyNode Implementation

        #region Properties
        /// <summary>
        /// Gets a value indicating whether this project collection has been modified since the
        /// last save.
        /// </summary>
        public bool IsModified
        {
            get { return _isModified; }
            set
            {
                SetProperty(ref _isModified, value, "IsModified");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this project collection has been loaded from disk.
        /// </summary>
        public bool Loaded
        {
            get { return _loaded; }
            set
            {
                // When SetProperty reports no change, the method returns before raising
                // LoadedStateChanged. Because a bool has only two values, the old value can be
                // rebuilt as !value.
                if (!SetProperty(ref _loaded, value, "Loaded"))
                {
                    return;
                }

                EventHandler<ValueChangedEventArgs<bool>> handler = LoadedStateChanged;
                if (handler != null)
                {
                    handler(this, new ValueChangedEventArgs<bool>(!value, value));
                }
            }
        }

        /// <summary>
        /// Gets the collection of items that hold the items that this collection contains.
        /// </summary>
        public ObservableCollection<IHierarchyNode> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<IHierarchyNode> SelectedItems
        {
            get { return _selectedItems; }
            // The sequence is copied into a new list, so later changes to the caller's collection
            // do not alter the selection. A null argument makes the List constructor throw.
            set { _selectedItems = new List<IHierarchyNode>(value); }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<IHierarchyNode> RootSelectedItems
        {
            get
            {
                // Returns only the top-most selected nodes. Null entries are dropped, and so is
                // any selected node that is a descendant of another selected node. Example: a
                // selection {FolderA, FileInA, ProjectB} gives {FolderA, ProjectB}.
                if (SelectedItems == null)
                    return null;

                // Removals go into a working copy so that the loop over SelectedItems is not
                // changed while it runs.
                List<IHierarchyNode> selectedItems = new List<IHierarchyNode>(SelectedItems);
                foreach (IHierarchyNode item in SelectedItems)
                {
                    if (item == null)
                    {
                        selectedItems.Remove(item);
                        continue;
                    }

                    foreach (IHierarchyNode child in item.GetChildren(true))
                    {
                        selectedItems.Remove(child);
                    }
                }

                return selectedItems;
            }
        }

        /// <summary>
        /// Gets the active project node of the selected items.
        /// </summary>
        public ProjectNode ActiveProjectNode
        {
            get
            {
                // An empty or missing selection has no active project.
                if (_selectedItems == null || _selectedItems.Count == 0)
                    return null;

                // For one selected item, the result is the item itself if it is a project,
                // otherwise its parent project.
                if (_selectedItems.Count == 1)
                {
                    ProjectNode node = _selectedItems[0] as ProjectNode;
                    if (node != null)
                        return node;
                    return _selectedItems[0].ParentProject;
                }

                // For several items, the result is their common ParentProject. Two files in
                // project P give P; a file in P and a file in Q give null.
                ProjectNode projectNode = _selectedItems[0].ParentProject;
                foreach (IHierarchyNode item in _selectedItems.Skip(1))
                {
                    ProjectNode node = item.ParentProject;
                    if (!Object.ReferenceEquals(node, projectNode))
                        return null;
                }

                return projectNode;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<ProjectNode> ActiveProjectNodes
        {
            get
            {
                if (_selectedItems == null || _selectedItems.Count == 0)
                    return Enumerable.Empty<ProjectNode>();

                List<ProjectNode> projects = new List<ProjectNode>();
                foreach (IHierarchyNode item in _selectedItems)
                {
                    // Each item maps to itself if it is a project, otherwise to its parent
                    // project. Nulls and repeats are dropped, and projects keep the order in which
                    // they first appear.
                    ProjectNode project = item as ProjectNode ?? item.ParentProject;
                    if (project != null && !projects.Contains(project))
                    {
                        projects.Add(project);
                    }
                }
                return projects;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public ProjectNode SelectedProjectNode
        {
            get
            {
                // Unlike ActiveProjectNode, this returns a value only when the single selected
                // item is itself a ProjectNode; a file inside a project gives null.
                if (_selectedItems == null || _selectedItems.Count != 1)
                    return null;

                ProjectNode node = _selectedItems[0] as ProjectNode;
                if (node != null)
                    return node;
                else
                    return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public FolderNode SelectedFolderNode
        {
            get
            {
                // Returns a value only for a single selection whose item is a FolderNode.
                if (_selectedItems == null || _selectedItems.Count != 1)
                    return null;

                FolderNode node = _selectedItems[0] as FolderNode;
                if (node != null)
                    return node;
                else
                    return null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public IHierarchyNode SelectedNode
        {
            get
            {
                // Any selection of zero items or of more than one item gives null.
                if (_selectedItems == null || _selectedItems.Count != 1)
                    return null;

                return _selectedItems[0];
            }
        }

        /// <summary>
        /// Gets the parent item in the hierarchy.
        /// </summary>
        public IHierarchyNode Parent
        {
            // The collection is the root of the hierarchy, so it has no parent, owning collection,
            // owning project or project item.
            get { return null; }
        }

        /// <summary>
        /// Gets the hierarchy node that holds this project.
        /// </summary>
        public ProjectCollectionNode ParentCollection
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the project node that contains this node.
        /// </summary>
        public ProjectNode ParentProject
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the project item that is associated with this hierarchy node.
        /// </summary>
        public ProjectItem ProjectItem
        {
            get { return null; }
        }

        /// <summary>
        /// Gets the node that represents the project or folder scope that contains this
        /// node.
        /// </summary>
        public IProjectItemScope ProjectItemScope
        {
            // The model itself is the item scope; GetChildrenInSameScope compares each child's
            // item scope against this reference.
            get { return Model; }
        }

        /// <summary>
        /// 
        /// </summary>
        public IHierarchyNode ModifiedScopeNode
        {
            get { return null; }
        }

        /// <summary>
        /// Gets or sets the name of the project collection.
        /// </summary>
        public String Name
        {
            // The model's name takes priority. _name is returned only while Model.Name is null,
            // although setting Name always refreshes the text.
            get { return (Model.Name != null ? Model.Name : _name); }
            set
            {
                if (SetProperty(ref _name, value, "Name"))
                    UpdateText();
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// 
        /// </summary>
        private ProjectNode[] ProcessProjects()
        {
            // Creates a project node for each "Project" item in the model. A project with Filter
            // metadata goes under the deepest folder of that filter path; any other project goes
            // directly under the collection. The created nodes are returned so the caller can load
            // them.
            List<ProjectNode> nodes = new List<ProjectNode>();
            foreach (ProjectItem item in Model["Project"])
            {
                ProjectNode node = null;
                String filter = item.GetMetadata("Filter");
                if (filter != null)
                {
                    // Trailing backslashes are trimmed and one is added back, so "Tools\Editors"
                    // and "Tools\Editors\" both become "Tools\Editors\". An empty filter becomes
                    // "\", which yields no folder, so the project falls through and is placed at
                    // the root.
                    FolderNode subFolderNode = CreateFolderNodes(filter.TrimEnd('\\') + '\\');
                    if (subFolderNode != null)
                    {
                        node = CreateProject(subFolderNode, item);
                        subFolderNode.AddChild(node);
                        nodes.Add(node);
                        continue;
                    }
                }

                node = CreateProject(this, item);
                AddChild(node);
                nodes.Add(node);
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// 
        /// </summary>
        protected ProjectNode CreateProject(IHierarchyNode parent, ProjectItem item)
        {
            // Path.GetExtension keeps the leading dot, e.g. ".proj" for "C:\a\x.proj". The first
            // definition whose Extension matches it, ignoring case, is used.
            String extension = Path.GetExtension(item.GetMetadata("FullPath"));
            StringComparison comparisonMode = StringComparison.OrdinalIgnoreCase;
            ProjectDefinition definitionToUse = null;
            foreach (ProjectDefinition definition in Definition.ProjectDefinitions)
            {
                if (String.Equals(definition.Extension, extension, comparisonMode))
                {
                    definitionToUse = definition;
                    break;
                }
            }

            if (definitionToUse == null)
            {
                // An extension that no definition matches throws, which stops ProcessProjects and
                // therefore Reload or Load.
                throw new InvalidOperationException();
            }

            // The definition builds the node and the node is linked to its parent and item. Adding
            // it to the parent's children is left to the caller.
            ProjectNode node = definitionToUse.CreateProjectNode();
            node.SetParentAndModel(parent, item);
            return node;
        }

        /// <summary>
        /// 
        /// </summary>
        private FolderNode[] ProcessFolders()
        {
            // Runs after ProcessProjects, so folders already created for project filters are found
            // again rather than duplicated, and folders that hold no projects still appear in the
            // tree. Reload ignores the returned array.
            List<FolderNode> nodes = new List<FolderNode>();
            foreach (ProjectItem item in Model["Folder"])
            {
                CreateFolderNodes(item.Include);
            }

            return nodes.ToArray();
        }

        /// <summary>
        /// 
        /// </summary>
        private FolderNode CreateFolderNodes(String path)
        {
            // A null or empty path is rejected by throwing.
            if (String.IsNullOrEmpty(path))
            {
                throw new SmartArgumentNullException(() => path);
            }

            // Example: "Tools\Editors\" splits into "Tools", "Editors" and "". Empty pieces are
            // skipped, and the other pieces build "Tools\" and then "Tools\Editors\", each
            // resolved under the previous level. The deepest node is returned, or null if there
            // was no non-empty piece.
            String[] pieces = path.Split(Path.DirectorySeparatorChar);
            FolderNode node = null;
            path = String.Empty;
            for (int i = 0; i < pieces.Length; i++)
            {
                if (pieces[i].Length <= 0)
                {
                    continue;
                }

                path += pieces[i] + '\\';
                node = VerifySubFolderExists(path, node);
            }

            return node;
        }

        /// <summary>
        /// 
        /// </summary>
        private FolderNode CreateFolderNode(IHierarchyNode parent, ProjectItem item)
        {
            // Folders inside a collection are always CollectionFolderNode instances.
            return new CollectionFolderNode(parent, item);
        }

        /// <summary>
        /// 
        /// </summary>
        public bool AddChild(IHierarchyNode item)
        {
            // The item is always appended with no duplicate check, and the method always reports
            // success.
            Items.Add(item);
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<IHierarchyNode> GetChildrenInSameScope(bool recursive)
        {
            // Children are kept only when their item's Scope is this collection's model. With
            // recursion, only the matching children are searched further, so one mismatching
            // folder hides its whole subtree.
            IProjectItemScope scope = Model;
            List<IHierarchyNode> hierarchyNodes = new List<IHierarchyNode>();
            foreach (IHierarchyNode node in Items)
            {
                if (node == null)
                {
                    continue;
                }

                IProjectItemScope itemScope = node.ProjectItem.Scope;
                if (!Object.ReferenceEquals(itemScope, scope))
                {
                    continue;
                }

                hierarchyNodes.Add(node);
                if (recursive)
                {
                    hierarchyNodes.AddRange(node.GetChildrenInSameScope(true));
                }
            }

            return hierarchyNodes;
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<IHierarchyNode> GetChildren(bool recursive)
        {
            // The result is a depth-first pre-order list in which each child is followed by its
            // descendants. Items [F containing P, Q] give [F, P, Q], or [F, Q] when not recursive.
            List<IHierarchyNode> hierarchyNodes = new List<IHierarchyNode>();
            foreach (IHierarchyNode node in Items)
            {
                if (node == null)
                {
                    continue;
                }

                hierarchyNodes.Add(node);
                if (recursive)
                {
                    hierarchyNodes.AddRange(node.GetChildren(true));
                }
            }

            return hierarchyNodes;
        }

        /// <summary>
        /// 
        /// </summary>
        public IEnumerable<ProjectNode> GetProjects()
        {
            // Projects nested under folders are included, because the walk is recursive.
            List<ProjectNode> projects = new List<ProjectNode>();
            foreach (IHierarchyNode item in GetChildren(true))
            {
                ProjectNode project = item as ProjectNode;
                if (project == null)
                {
                    continue;
                }

                projects.Add(project);
            }

            return projects;
        }

        /// <summary>
        /// Raises the Saved event.
        /// </summary>
        public void RaiseSavedEvent()
        {
            // The handler is copied to a local first, so an unsubscribe that happens between the
            // null check and the call cannot leave a null delegate.
            EventHandler savedHandler = Saved;
            if (savedHandler == null)
                return;

            savedHandler(this, EventArgs.Empty);
        }

        /// <summary>
        /// 
        /// </summary>
        public bool RemoveChild(IHierarchyNode item)
        {
            // An item that is not present gives false; Remove takes out only the first occurrence.
            if (!Items.Contains(item))
            {
                return false;
            }

            Items.Remove(item);
            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        public void ClearChildren()
        {
            Items.Clear();
        }

        /// <summary>
        /// 
        /// </summary>
        public IHierarchyNode FindNodeWithFullPath(String fullPath)
        {
            // The path comparison is ordinal and case-sensitive. Children are searched depth-first
            // in Items order, and the first match wins; null means the path was not found.
            if (String.Equals(FullPath, fullPath))
                return this;

            foreach (IHierarchyNode child in Items)
            {
                IHierarchyNode node = child.FindNodeWithFullPath(fullPath);
                if (node != null)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// 
        /// </summary>
        public IHierarchyNode AddNewFolder()
        {
            // The model's GetUniqueInclude turns the base name into an include that is not already
            // in use; the method of making it unique belongs to the model.
            String name = "NewFolder".FormatInvariant();
            name = Model.GetUniqueInclude(name);

            ProjectItem projectItem = Model.AddNewProjectItem("Folder", name);
            // Each new folder gets a GUID in "D" form, 32 hex digits with hyphens, stored at
            // machine metadata level.
            projectItem.SetMetadata("UniqueIdentifier", Guid.NewGuid().ToString("D"), MetadataLevel.Machine);
            HierarchyNode node = CreateFolderNode(this, projectItem);
            // A new folder has no children, so it is shown as not expandable.
            node.IsExpandable = false;
            AddChild(node);
            return node;
        }

        /// <summary>
        /// Saves this object to the specified stream using the default metadata saving setting.
        /// </summary>
        public bool Save(Stream stream)
        {
            // The overload without a level saves with MetadataLevel.All.
            return Save(stream, MetadataLevel.All);
        }

        /// <summary>
        /// Saves this object to the specified stream.
        /// </summary>
        public bool Save(Stream stream, MetadataLevel metadataLevel)
        {
            // Without a model nothing is written. ProjectCollectionSaved is raised only when the
            // model reports a successful save.
            if (Model == null)
                return false;

            bool result = Model.Save(stream, metadataLevel);
            if (result && ProjectCollectionSaved != null)
            {
                ProjectCollectionSaved(this, new EventArgs());
            }
            return result;
        }

        /// <summary>
        /// Saves the current opened documents to their own specific data file.
        /// </summary>
        public void SetOpenedDocuments(Dictionary<String, int> documents)
        {
            // The sidecar sits next to the collection file, e.g. "C:\p\game.coll.docstates". An
            // existing sidecar has its hidden and read-only attributes cleared first, because
            // opening such a file for overwrite fails on Windows.
            String filename = FullPath + ".docstates";
            FileInfo info = new FileInfo(filename);
            if (info.Exists)
            {
                FileAttributes attributes = File.GetAttributes(filename);
                info.IsReadOnly = false;
                // The mask uses the attributes read before the IsReadOnly change, so ReadOnly is
                // removed explicitly here as well.
                attributes &= ~(FileAttributes.Hidden | FileAttributes.ReadOnly);
                File.SetAttributes(filename, attributes);
            }

            XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(filename, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("DocStates");
                // Each entry is written as <OpenedDocument index="n" path="..."/> inside
                // <DocStates>. The order is that of the dictionary, and the index attribute is
                // what restores the order on Load.
                foreach (KeyValuePair<String, int> document in documents)
                {
                    writer.WriteStartElement("OpenedDocument");
                    writer.WriteAttributeString("index", document.Value.ToStringInvariant());
                    writer.WriteAttributeString("path", document.Key);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }

            // The file is hidden again only after the writer is disposed and the file closed;
            // read-only is not set back.
            FileAttributes newAttributes = File.GetAttributes(filename);
            File.SetAttributes(filename, newAttributes | FileAttributes.Hidden);
        }

        /// <summary>
        /// Checks the existing top level collections with path matching that passed in and recursively checks
        /// each sub collection found, if not found it creates a new one.
        /// </summary>
        private FolderNode VerifySubFolderExists(String path, FolderNode parent)
        {
            // Includes are paths from the collection root, e.g. "Tools\Editors", not just
            // "Editors". Trailing backslashes are trimmed on both sides before comparing, and the
            // comparison ignores case.
            path = path.TrimEnd('\\');

            FolderNode node = null;
            IHierarchyNode parentNode = parent;
            if (parentNode == null)
            {
                parentNode = this;
            }

            // The explicit HierarchyNode type in this foreach makes every direct child of the
            // parent a required HierarchyNode; any other type throws while casting.
            foreach (HierarchyNode folder in parentNode.GetChildren(false))
            {
                String childPath = folder.Model.Include.TrimEnd('\\');
                if (!String.Equals(childPath, path, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                // A match that is not a FolderNode, such as a project with the same include, gives
                // null, so a new folder node is created below.
                node = folder as FolderNode;
                break;
            }

            if (node == null && path != null)
            {
                ProjectItem projectItem = null;
                // An existing "Folder" item with this include is reused before a new one is added,
                // so the model gets no duplicate folder items when project filters and folder
                // items name the same folder.
                foreach (ProjectItem folder in Model["Folder"])
                {
                    String childPath = folder.Include.TrimEnd('\\');
                    if (!String.Equals(childPath, path, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    projectItem = folder;
                    break;
                }

                if (projectItem == null)
                {
                    projectItem = Model.AddNewProjectItem("Folder", path.TrimEnd('\\'));
                }

                node = CreateFolderNode(parentNode, projectItem);
                parentNode.AddChild(node);
            }

            return node;
        }

        #region Loading
        /// <summary>
        /// Loads the project collection and all its projects from disk at the project
        /// collection filename.
        /// </summary>
        public void Load(String fullpath)
        {
            // The model is loaded before anything else, because Reload builds every node from the
            // model's items.
            Model.Load(fullpath);

            // The sidecar is optional. Any failure while reading it is swallowed, so the
            // collection still loads but documents restored up to that point may be partial.
            String documentStateFilename = fullpath + ".docstates";
            try
            {
                if (File.Exists(documentStateFilename))
                {
                    using (XmlReader reader = XmlReader.Create(documentStateFilename))
                    {
                        // MoveToContent skips whitespace and declarations and returns None at end
                        // of file. Elements other than OpenedDocument, including the DocStates
                        // root, are stepped into with Read.
                        while (reader.MoveToContent() != XmlNodeType.None)
                        {
                            if (reader.NodeType != XmlNodeType.Element ||
                                !String.Equals("OpenedDocument", reader.Name))
                            {
                                reader.Read();
                                continue;
                            }

                            int index = 0;
                            // A missing or non-numeric index becomes 0, so such documents sort
                            // first.
                            if (!Int32.TryParse(reader.GetAttribute("index"), out index))
                            {
                                index = 0;
                            }

                            String documentPath = reader.GetAttribute("path");
                            if (!String.IsNullOrWhiteSpace(documentPath))
                            {
                                // Blank paths are skipped; a path seen twice keeps the later
                                // index.
                                _previouslyOpenedDocuments[documentPath] = index;
                            }

                            reader.Read();
                        }
                    }
                }
            }
            catch
            {
            }

            // Reload builds the tree and loads each project synchronously before Loaded becomes
            // true. Setting Loaded raises LoadedStateChanged only if the value changed.
            Reload();
            Loaded = true;
            if (ProjectCollectionLoaded != null)
            {
                ProjectCollectionLoaded(this, new EventArgs());
            }

            // The source-control refresh runs on the thread pool and is not awaited, so the icons
            // can change after Load returns.
            Task.Run(() => UpdatePerforceStateAsync(true));
        }

        /// <summary>
        /// Unloads the project collection and all its child projects.
        /// </summary>
        public async void Unload()
        {
            // Because this is async void, callers cannot await it. The model is unloaded first so
            // that ReloadAsync rebuilds the tree from the unloaded model, and Loaded and
            // IsModified are reset only after ReloadAsync completes.
            Model.Unload();
            IsTemporaryFile = false;
            _previouslyOpenedDocuments.Clear();
            await this.ReloadAsync();
            Loaded = false;
            IsModified = false;
        }

        /// <summary>
        /// 
        /// </summary>
        protected void Reload()
        {
            // _projectCount is zeroed after the nodes exist but before any project loads, so
            // increments made by OnProjectLoaded during this reload count up from zero. Folders
            // are added after projects, and projects load one at a time, last.
            _items.Clear();
            ProjectNode[] projects = ProcessProjects();
            _projectCount = 0;
            UpdateText();
            ProcessFolders();
            foreach (ProjectNode project in projects)
            {
                project.Load();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual async Task ReloadAsync()
        {
            // Same steps as Reload, except that all projects load at once. Task.WhenAll waits for
            // every load and then rethrows the first failure.
            _items.Clear();
            ProjectNode[] projects = ProcessProjects();
            _projectCount = 0;
            UpdateText();
            ProcessFolders();
            await Task.WhenAll(projects.Select(p => p.LoadAsync()));
        }
        #endregion // Loading

        #region Event Handlers
        /// <summary>
        /// 
        /// </summary>
        internal virtual void OnProjectLoaded(ProjectNode project)
        {
            // Subscribers are told first, then the count goes up and the text refreshes, e.g. from
            // 2 to "Collection 'Game' (3 projects)".
            EventHandler<ProjectLoadedStateChangedEventArgs> handler = ProjectLoaded;
            if (handler != null)
            {
                handler(this, new ProjectLoadedStateChangedEventArgs(project));
            }

            ++_projectCount;
            UpdateText();
        }

        /// <summary>
        /// 
        /// </summary>
        internal virtual void OnProjectUnloaded(ProjectNode project)
        {
            EventHandler<ProjectLoadedStateChangedEventArgs> handler = ProjectUnloaded;
            if (handler != null)
            {
                handler(this, new ProjectLoadedStateChangedEventArgs(project));
            }

            // The count is decremented without a lower bound.
            --_projectCount;
            UpdateText();
        }

        /// <summary>
        /// 
        /// </summary>
        internal virtual void OnProjectFailed(ProjectNode project, Exception exception, bool reloaded)
        {
            // The failure is forwarded with its exception and the reloaded flag; the project count
            // is not changed.
            EventHandler<ProjectLoadFailedEventArgs> handler = ProjectFailed;
            if (handler != null)
            {
                handler(this, new ProjectLoadFailedEventArgs(project, exception, reloaded));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal virtual void OnProjectSaved(ProjectNode project)
        {
            // Tells subscribers that this project was saved.
            EventHandler<ProjectLoadedStateChangedEventArgs> handler = ProjectSaved;
            if (handler != null)
            {
                handler(this, new ProjectLoadedStateChangedEventArgs(project));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        internal virtual void OnProjectReloaded(ProjectNode project)
        {
        }
        #endregion // Event Handlers

        /// <summary>
        /// Updates the overlay and state icons from the specified source control metadata.
        /// </summary>
        public void UpdatePerforceState(IPerforceFileMetaData metadata)
        {
            // The work is marshalled to the UI thread, because the call can come from the
            // background refresh started by Load. Missing or unmapped metadata clears both icons.
            DispatcherHelper.CheckBeginInvokeOnUI(() =>
            {
                if (metadata == null || !metadata.IsMapped)
                {
                    StateIcon = null;
                    OverlayIcon = null;
                    return;
                }

                // A head revision of -1 shows no overlay. Equal head and have revisions show the
                // up-to-date overlay; otherwise, e.g. head 5 and have 3, the not-latest overlay is
                // shown.
                if (metadata.HeadRevision == -1)
                {
                    OverlayIcon = null;
                }
                else if (metadata.HeadRevision == metadata.HaveRevision)
                {
                    OverlayIcon = PerforceIcons.GotLatestOverlay;
                }
                else
                {
                    OverlayIcon = PerforceIcons.NotLatestOverlay;
                }

                // The state icon is a 7×16 Bgra32 image. The stride is 7 × (32/8) = 28 bytes, so
                // the buffer is 28 × 16 = 448 bytes.
                int width = 7;
                int height = 16;
                PixelFormat format = PixelFormats.Bgra32;
                int stride = width * (format.BitsPerPixel / 8);
                double dpi = 96.0;
                byte[] pixels = new byte[stride * height];
                // Only Edit and Add copy pixels in. Any other action leaves the buffer all zero,
                // which gives a fully transparent icon rather than a null one.
                if (metadata.Action == PerforceFileAction.Edit)
                {
                    PerforceIcons.CheckedOutState.CopyPixels(pixels, stride, 0);
                }
                else if (metadata.Action == PerforceFileAction.Add)
                {
                    PerforceIcons.AddState.CopyPixels(pixels, stride, 0);
                }

                StateIcon = BitmapSource.Create(width, height, dpi, dpi, PixelFormats.Bgra32, null, pixels, stride);
            });
        }
        #endregion // Methods

        #region Private Methods
        /// <summary>
        /// 
        /// </summary>
        private void UpdateText()
        {
            // The text is formatted with the current culture, e.g. Name "Game" and count 3 give
            // "Collection 'Game' (3 projects)"; the word "projects" is used for every count.
            Text = "Collection '{0}' ({1} projects)".FormatCurrent(Name, _projectCount);
        }

        /// <summary>
        /// 
        /// </summary>
        private async Task UpdatePerforceStateAsync(bool children)
        {
            // Only direct children that are FileNode instances are updated, because the walk is
            // not recursive.
            List<FileNode> fileNodes = new List<FileNode>();
            IEnumerator<IHierarchyNode> enumerator = GetChildren(false).GetEnumerator();
            while (enumerator.MoveNext())
            {
                FileNode fileNode = enumerator.Current as FileNode;
                if (fileNode != null)
                {
                    fileNodes.Add(fileNode);
                }
            }

            IList<IPerforceFileMetaData> metadata = await this.GetChildMetadataAsync();
            StringComparison comparisonMode = StringComparison.OrdinalIgnoreCase;
            foreach (FileNode child in fileNodes)
            {
                IPerforceFileMetaData singleMetadata = null;
                if (metadata != null)
                {
                    // Local paths are matched ignoring case. A child with no match, or any child
                    // when no metadata came back, receives null, which clears its icons.
                    String mappedName = child.FullPath;
                    foreach (IPerforceFileMetaData fileMetadata in metadata)
                    {
                        String localName = fileMetadata.LocalPath;
                        if (!String.Equals(localName, mappedName, comparisonMode))
                            continue;

                        singleMetadata = fileMetadata;
                        break;
                    }
                }

                child.UpdatePerforceState(singleMetadata);
            }

            if (metadata != null)
            {
                foreach (IPerforceFileMetaData fileMetadata in metadata)
                {
                    // Only the first entry whose path equals the collection's own path updates the
                    // collection's icons; if none matches, its icons stay as they were.
                    if (!String.Equals(FullPath, fileMetadata.LocalPath, comparisonMode))
                        continue;

                    UpdatePerforceState(fileMetadata);
                    break;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private async Task<IList<IPerforceFileMetaData>> GetChildMetadataAsync()
        {
            // With no source-control service there is no query and the result is null, which
            // callers handle by clearing child icons.
            IPerforceService perforceService = PerforceService;
            if (perforceService == null)
            {
                return null;
            }

            List<String> filenames = new List<String>();
            List<FileNode> children = new List<FileNode>();
            IEnumerator<IHierarchyNode> enumerator = this.GetChildren(false).GetEnumerator();

            while (enumerator.MoveNext())
            {
                FileNode fileNode = enumerator.Current as FileNode;
                if (fileNode != null)
                {
                    filenames.Add(fileNode.FullPath);
                    children.Add(fileNode);
                }
            }

            // The collection's own file is added last, so a single query covers both the children
            // and the collection.
            filenames.Add(this.FullPath);

            Func<IList<IPerforceFileMetaData>> retrieveFunc = () =>
            {
                IList<IPerforceFileMetaData> ret = null;

                // The query runs inside the service's SuspendExceptionsScope, which is disposed
                // once GetFileMetaData returns.
                using (perforceService.SuspendExceptionsScope())
                {
                    ret = perforceService.GetFileMetaData(filenames);
                }

                return ret;
            };

            // Task.Factory.StartNew runs the query on the thread pool; the returned list may be
            // null.
            return await Task.Factory.StartNew(retrieveFunc);
        }
        #endregion // Private Methods
    } // ProjectCollectionNode
} // LORVIVIO.Project.ViewModel namespace
