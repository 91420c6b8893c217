using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORVIVIO.Project.Model;
using LORVIVIO.Project.ViewModel;
using LORVIVIO.Project.ViewModel.Definitions;
using LORVIVIO.Metadata.Model.Definitions;
using System.IO;

namespace LORVIVIO.Metadata.ViewModel.Project
{
    /// <summary>
    /// Represents a standard metadata project.
    /// </summary>
    public sealed class StandardProjectNode : ProjectNode
    {
        #region Fields
        /// <summary>
        /// The private field used by the <see cref="GetDefinitionCategories()"/> method.
        /// </summary>
        private List<ItemDefinitionCategory> _categories;

        /// <summary>
        /// The private field used by the <see cref="MetadataDefinitions"/> property.
        /// </summary>
        private IDefinitionDictionary _metadataDefinitions;

        /// <summary>
        /// Indicates whether the metadata definitions have been loaded.
        /// </summary>
        private bool _metadataDefinitionsLoaded;

        /// <summary>
        /// An object that is used when locking the loading of the definitions.
        /// </summary>
        private object _loadSyncObject = new object();
        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="StandardProjectNode"/> class.
        /// </summary>
        /// <param name="definition">
        /// The project definition that should be used to describe to object.
        /// </param>
        public StandardProjectNode(ProjectDefinition definition)
            : base(definition)
        {
            // The dictionary exists from construction, so MetadataDefinitions is never null even
            // before definitions are loaded; callers may see it empty until a load completes.
            _metadataDefinitions = new DefinitionDictionary();
        }
        
        #region Properties
        /// <summary>
        /// Gets the metadata definitions dictionary that is defined for this project.
        /// </summary>
        public IDefinitionDictionary MetadataDefinitions
        {
            get { return _metadataDefinitions; }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Creates a new file node that has it's parent and item set to the arguments passed in
        /// with the correct file node type.
        /// </summary>
        /// <param name="parent">
        /// The file nodes new parent node.
        /// </param>
        /// <param name="item">
        /// The item this file node is related to (a value from the MSBuild project file).
        /// </param>
        /// <returns>
        /// A new file node that has it's parent and item set to the arguments passed in with the
        /// correct file node type.
        /// </returns>
        public override FileNode CreateFileNode(IHierarchyNode parent, ProjectItem item)
        {
            return new MetadataFileNode(parent, item);
        }

        /// <summary>
        /// Ensures that the metadata definitions are loaded; forcing them to load if need be.
        /// </summary>
        public void EnsureDefinitionsAreLoaded()
        {
            // Shared with the background load started in PostLoad, so the definition files are
            // read at most once even when both paths race.
            lock (_loadSyncObject)
            {
                if (!_metadataDefinitionsLoaded)
                {
                    LoadMetadataDefinitions();
                }
            }
        }

        /// <summary>
        /// Returns whatever the dictionary holds now; it does not force a load, so call
        /// EnsureDefinitionsAreLoaded first if the background load may still be running.
        /// </summary>
        public IReadOnlyList<IConstant> GetConstants(String fullPath)
        {
            return MetadataDefinitions.GetConstantsFromFile(fullPath);
        }

        /// <summary>
        /// Gets the object that describes all the different categories that are allowed to be
        /// created for this project.
        /// </summary>
        /// <returns>
        /// An object that describes all the different categories that are allowed to be created
        /// for this project.
        /// </returns>
        public override IReadOnlyList<ItemDefinitionCategory> GetDefinitionCategories()
        {
            // Categories are built from the loaded structures, so the load must finish first or
            // the cached list would be built from an incomplete dictionary.
            EnsureDefinitionsAreLoaded();
            // The result is cached after the first call and never rebuilt, so structures loaded
            // afterwards do not appear.
            if (_categories != null)
            {
                return _categories;
            }

            _categories = new List<ItemDefinitionCategory>();
            Dictionary<String, List<IStructure>> structuresByCategory =
                new Dictionary<string, List<IStructure>>();
            foreach (IStructure structure in MetadataDefinitions.Structures)
            {
                // Every structure currently lands in the single "Miscellaneous" category; the
                // dictionary keeps the grouping shape if the key ever varies.
                String filter = "Miscellaneous";
                List<IStructure> list = null;
                if (!structuresByCategory.TryGetValue(filter, out list))
                {
                    list = new List<IStructure>();
                    structuresByCategory.Add(filter, list);
                }

                list.Add(structure);
            }

            foreach (KeyValuePair<String, List<IStructure>> pair in structuresByCategory)
            {
                ItemDefinitionCategory category = new ItemDefinitionCategory(pair.Key);
                foreach (IStructure structure in pair.Value)
                {
                    String structureFilter = structure.Filter;
                    // A structure with no filter gets two item definitions, one for ".meta" and
                    // one for ".pso.meta".
                    if (String.IsNullOrWhiteSpace(structureFilter))
                    {
                        category.AddItemDefinition(
                            new StructureProjectItemDefinition(structure, ".meta"));
                        category.AddItemDefinition(
                            new StructureProjectItemDefinition(structure, ".pso.meta"));
                    }
                    else
                    {
                        // The filter uses the file dialog form
                        // "Description|patterns|Description|patterns", so only odd indices hold
                        // patterns. For "Data|*.a;*.b" the result is extensions ".a" and ".b".
                        String[] filters = structureFilter.Split('|');
                        for (int i = 1; i < filters.Length; i += 2)
                        {
                            String[] extensions = filters[i].Split(';');
                            foreach (String filterExtension in extensions)
                            {
                                int extensionStart = filterExtension.IndexOf(".");
                                // A pattern with no dot is used whole as the extension, for
                                // example "abc" stays "abc".
                                if (extensionStart == -1)
                                {
                                    extensionStart = 0;
                                }

                                String itemExtension = filterExtension.Substring(extensionStart);
                                category.AddItemDefinition(
                                    new StructureProjectItemDefinition(structure, itemExtension));
                            }
                        }
                    }
                }

                _categories.Add(category);
            }

            return _categories;
        }

        /// <summary>
        /// Gets a read-only list containing the enumerations defined at the location specified by the
        /// full path.
        /// </summary>
        public IReadOnlyList<IEnumeration> GetEnumerations(String fullPath)
        {
            // Like GetConstants, this reads the dictionary as it stands without waiting for the
            // load.
            return MetadataDefinitions.GetEnumerationsFromFile(fullPath);
        }

        /// <summary>
        /// Gets a read-only list containing the structures defined at the location specified by the
        /// full path.
        /// </summary>
        public IReadOnlyList<IStructure> GetStructures(String fullPath)
        {
            return MetadataDefinitions.GetStructuresFromFile(fullPath);
        }
        #endregion Methods

        /// <summary>
        /// When overridden in a derived object; creates the core folders that this project node
        /// should automatically contain.
        /// </summary>
        protected override IList<CoreFolderNode> CreateCoreFolders()
        {
            List<CoreFolderNode> coreFolders = new List<CoreFolderNode>();
            coreFolders.Add(new LinkedDefinitionsNode(this));
            return coreFolders;
        }

        /// <summary>
        /// Called after the project has been loaded.
        /// </summary>
        protected override void PostLoad()
        {
            base.PostLoad();
            // Loading runs on a worker thread so opening a project is not blocked; the same lock
            // and flag as EnsureDefinitionsAreLoaded prevent a second load.
            Task.Factory.StartNew(() =>
            {
                lock (_loadSyncObject)
                {
                    if (!_metadataDefinitionsLoaded)
                    {
                        LoadMetadataDefinitions();
                    }
                }
            });
        }

        /// <summary>
        /// Loads the xml metadata definitions files if the definitions root is enabled for this
        /// project.
        /// </summary>
        private void LoadMetadataDefinitions()
        {
            // DefinitionRoot is resolved relative to the project file's folder and normalised, so
            // "..\Defs" next to "C:\P\x.proj" becomes "C:\Defs".
            String definitionRoot = GetProperty("DefinitionRoot");
            String projectPath = Path.GetDirectoryName(FullPath);
            definitionRoot = Path.Combine(projectPath, definitionRoot);
            definitionRoot = Path.GetFullPath(definitionRoot);
            // If the folder does not exist nothing is loaded, yet the flag below is still set, so
            // the load is not retried.
            if (Directory.Exists(definitionRoot))
            {
                String searchSubDir = GetProperty("IncludeSubDirectories");
                bool subDirs = false;
                // A missing or unparsable IncludeSubDirectories value means only the top folder is
                // searched.
                if (!Boolean.TryParse(searchSubDir, out subDirs))
                {
                    subDirs = false;
                }

                SearchOption option = SearchOption.TopDirectoryOnly;
                if (subDirs)
                {
                    option = SearchOption.AllDirectories;
                }

                String[] files = Directory.GetFiles(definitionRoot, "*.psc", option);
                foreach (String file in files)
                {
                    MetadataDefinitions.LoadFile(file);
                }
            }

            // Set only after every file is loaded; an exception from LoadFile leaves the flag
            // false so a later call tries again.
            _metadataDefinitionsLoaded = true;
        }
    }
}
