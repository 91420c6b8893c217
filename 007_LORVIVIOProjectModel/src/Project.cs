using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using LORVIVIO.Base.Extensions;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// A project file: properties plus typed items whose relative includes are resolved against the file's directory.
    /// </summary>
    public class Project : ProjectItem, IProjectItemScope
    {
        #region Private Fields
        /// <summary>
        /// The items in file order.
        /// </summary>
        private readonly List<ProjectItem> _items = new List<ProjectItem>();

        /// <summary>
        /// The properties by case-insensitive name.
        /// </summary>
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The path of a project that is not an item of another scope.
        /// </summary>
        private string _fullPath;
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="Project"/> class that stands on its own.
        /// </summary>
        public Project()
            : base(null, "Project", null)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="Project"/> class as an item of a scope.
        /// </summary>
        internal Project(IProjectItemScope scope, string itemType, string include)
            : base(scope, itemType, include)
        {
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the path of the file; null while it has none.
        /// </summary>
        public string FullPath
        {
            get { return Scope == null ? _fullPath : IncludeFullPath; }
            set
            {
                string oldDirectory = DirectoryPath;
                if (Scope == null)
                {
                    _fullPath = value;
                }
                else
                {
                    UpdateIncludeValueFromPathChange(value);
                }

                string newDirectory = DirectoryPath;
                if (oldDirectory == null || newDirectory == null || string.Equals(oldDirectory, newDirectory))
                {
                    return;
                }

                foreach (ProjectItem item in _items)
                {
                    if (!item.IsFolder && !Path.IsPathRooted(item.Include))
                    {
                        string full = Path.GetFullPath(Path.Combine(oldDirectory, item.Include));
                        item.Include = MakeRelative(newDirectory, full);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the file name without extension, or null while the file has no path.
        /// </summary>
        public string Name
        {
            get { return FullPath == null ? null : Path.GetFileNameWithoutExtension(FullPath); }
        }

        /// <summary>
        /// Gets the directory of the file, or null while it has no path.
        /// </summary>
        public string DirectoryPath
        {
            get { return FullPath == null ? null : Path.GetDirectoryName(FullPath); }
        }

        /// <summary>
        /// Gets a snapshot of all items.
        /// </summary>
        public IEnumerable<ProjectItem> Items
        {
            get { return _items.ToList(); }
        }

        /// <summary>
        /// Gets a snapshot of the items of the specified type.
        /// </summary>
        public IEnumerable<ProjectItem> this[string itemType]
        {
            get { return _items.Where(i => string.Equals(i.ItemType, itemType, StringComparison.OrdinalIgnoreCase)).ToList(); }
        }

        /// <summary>
        /// Gets the properties of the file.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> Properties
        {
            get { return _properties.ToList(); }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Adds a new item; a "Project" item is itself a loadable project.
        /// </summary>
        public ProjectItem AddNewProjectItem(string itemType, string include)
        {
            ProjectItem item = string.Equals(itemType, "Project", StringComparison.OrdinalIgnoreCase) ?
                new Project(this, itemType, include) : new ProjectItem(this, itemType, include);
            _items.Add(item);
            return item;
        }

        /// <summary>
        /// Returns the first item with the specified include (case-insensitive), or null.
        /// </summary>
        public ProjectItem Find(string include)
        {
            return _items.FirstOrDefault(i => string.Equals(i.Include, include, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Removes the specified item.
        /// </summary>
        public void RemoveProjectItem(ProjectItem item)
        {
            _items.Remove(item);
        }

        /// <summary>
        /// Returns the include, with a number appended if another item already has it.
        /// </summary>
        public string GetUniqueInclude(string include)
        {
            return MakeUnique(include, string.Empty, name => Find(name) != null);
        }

        /// <summary>
        /// Returns the file name, with a number before its first dot if an item already has it.
        /// </summary>
        public string GetUniqueFilename(string fileName)
        {
            int dot = fileName.IndexOf('.');
            string stem = dot < 0 ? fileName : fileName.Substring(0, dot);
            string extension = dot < 0 ? string.Empty : fileName.Substring(dot);
            return MakeUnique(stem, extension, name => _items.Any(
                i => string.Equals(Path.GetFileName(i.Include), name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Renames a folder: it, its subfolders and the "Filter" of the items in them take the new include.
        /// </summary>
        public void RenameFolder(string include, string newInclude)
        {
            foreach (ProjectItem item in _items)
            {
                item.ReplaceFolder(include, newInclude);
            }
        }

        /// <summary>
        /// Returns the named property, or an empty string when it is not set.
        /// </summary>
        public string GetProperty(string name)
        {
            string value;
            return _properties.TryGetValue(name, out value) ? value : string.Empty;
        }

        /// <summary>
        /// Returns the named property resolved against the file's directory, as it is while the file has no path.
        /// </summary>
        public string GetPropertyAsFullPath(string name)
        {
            string value = GetProperty(name);
            if (DirectoryPath == null)
            {
                return value;
            }

            return Path.GetFullPath(Path.Combine(DirectoryPath, value));
        }

        /// <summary>
        /// Sets the named property; a null value removes it.
        /// </summary>
        public void SetProperty(string name, string value)
        {
            if (value == null)
            {
                _properties.Remove(name);
                return;
            }

            _properties[name] = value;
        }

        /// <summary>
        /// Loads the file at the specified path, then the file of each other metadata level that exists beside it.
        /// </summary>
        public void Load(string fullPath)
        {
            Unload();
            if (Scope == null)
            {
                _fullPath = Path.GetFullPath(fullPath);
            }

            try
            {
                Read(fullPath, MetadataLevel.NonVolatile, true);
                foreach (MetadataLevel level in Enum.GetValues(typeof(MetadataLevel)))
                {
                    string extension = MetadataLevelUtil.GetExtensionAttribute(level);
                    if (!string.IsNullOrEmpty(extension) && File.Exists(fullPath + extension))
                    {
                        Read(fullPath + extension, level, false);
                    }
                }
            }
            catch
            {
                Unload();
                throw;
            }
        }

        /// <summary>
        /// Removes every item and property; a project on its own also loses its path.
        /// </summary>
        public void Unload()
        {
            _items.Clear();
            _properties.Clear();
            if (Scope == null)
            {
                _fullPath = null;
            }
        }

        /// <summary>
        /// Writes the part of the file for the level: all for the non-volatile level, else items with metadata at it.
        /// </summary>
        public bool Save(Stream stream, MetadataLevel level)
        {
            bool main = (level & MetadataLevel.NonVolatile) != 0;
            XElement root = new XElement("Project");
            if (main && _properties.Count > 0)
            {
                root.Add(new XElement("PropertyGroup", _properties.Select(p => new XElement(p.Key, p.Value))));
            }

            XElement group = new XElement("ItemGroup");
            foreach (ProjectItem item in _items)
            {
                XElement element = item.ToXml(level);
                if (main || element.HasElements)
                {
                    group.Add(element);
                }
            }

            root.Add(group);
            new XDocument(root).Save(stream);
            return true;
        }

        /// <summary>
        /// Adds an existing item moved here from another scope.
        /// </summary>
        internal void AddItem(ProjectItem item)
        {
            _items.Add(item);
        }

        /// <summary>
        /// Reads one file: properties and items from the main file; only their metadata from a level's file.
        /// </summary>
        private void Read(string path, MetadataLevel level, bool main)
        {
            XDocument document;
            try
            {
                document = XDocument.Load(path);
            }
            catch (XmlException ex)
            {
                throw ProjectLoadException.XmlException(path, ex);
            }
            catch (Exception ex)
            {
                throw ProjectLoadException.GenericException(path, ex);
            }

            foreach (XElement group in document.Root.Elements())
            {
                if (group.Name.LocalName == "PropertyGroup" && main)
                {
                    foreach (XElement property in group.Elements())
                    {
                        _properties[property.Name.LocalName] = property.Value;
                    }
                }
                else if (group.Name.LocalName == "ItemGroup")
                {
                    foreach (XElement element in group.Elements())
                    {
                        ReadItem(element, path, level, main);
                    }
                }
            }
        }

        /// <summary>
        /// Reads one item element with its metadata.
        /// </summary>
        private void ReadItem(XElement element, string path, MetadataLevel level, bool main)
        {
            string itemType = element.Name.LocalName;
            XAttribute include = element.Attribute("Include");
            if (include == null)
            {
                throw ProjectLoadException.MissingInclude(itemType, path);
            }

            ProjectItem item = main ? AddNewProjectItem(itemType, include.Value) : _items.FirstOrDefault(
                i => string.Equals(i.ItemType, itemType) && string.Equals(i.Include, include.Value));
            foreach (XElement metadata in element.Elements())
            {
                string name = metadata.Name.LocalName;
                if (string.Equals(name, FullPathName, StringComparison.OrdinalIgnoreCase))
                {
                    throw ProjectLoadException.BuiltinOverride(name, path);
                }

                if (item != null)
                {
                    item.SetMetadata(name, metadata.Value, level);
                }
            }
        }

        /// <summary>
        /// Returns stem + suffix, or the first stem + number + suffix not in use.
        /// </summary>
        private static string MakeUnique(string stem, string suffix, Func<string, bool> inUse)
        {
            string candidate = stem + suffix;
            for (int i = 1; inUse(candidate); i++)
            {
                candidate = stem + i.ToStringInvariant() + suffix;
            }

            return candidate;
        }
        #endregion // Methods
    } // Project
} // LORVIVIO.Project.Model
