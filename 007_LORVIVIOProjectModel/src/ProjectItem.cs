using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Project.Model
{
    /// <summary>
    /// A typed item of a project or collection file: an include plus named metadata values.
    /// </summary>
    public class ProjectItem : IModel
    {
        #region Constants
        /// <summary>
        /// The built-in metadata name that resolves the include against the scope's directory.
        /// </summary>
        internal const string FullPathName = "FullPath";
        #endregion // Constants

        #region Private Fields
        /// <summary>
        /// The item type, which is the item's element name in the file.
        /// </summary>
        private readonly string _itemType;

        /// <summary>
        /// The private field for the <see cref="Scope"/> property.
        /// </summary>
        private IProjectItemScope _scope;

        /// <summary>
        /// The private field for the <see cref="Parent"/> property.
        /// </summary>
        private IModel _parent;

        /// <summary>
        /// The metadata values with the level each is kept at, by case-insensitive name.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<string, MetadataLevel>> _metadata =
            new Dictionary<string, KeyValuePair<string, MetadataLevel>>(StringComparer.OrdinalIgnoreCase);
        #endregion // Private Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="ProjectItem"/> class in the given scope.
        /// </summary>
        internal ProjectItem(IProjectItemScope scope, string itemType, string include)
        {
            _scope = scope;
            _parent = scope as IModel;
            _itemType = itemType;
            Include = include;
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the item type.
        /// </summary>
        public string ItemType
        {
            get { return _itemType; }
        }

        /// <summary>
        /// Gets the include: relative to the scope's directory, absolute, or for folders a virtual path.
        /// </summary>
        public string Include { get; internal set; }

        /// <summary>
        /// Gets the project or collection that holds this item.
        /// </summary>
        public IProjectItemScope Scope
        {
            get { return _scope; }
        }

        /// <summary>
        /// Gets the model this item sits under: its folder item, or its scope.
        /// </summary>
        public IModel Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets the undo engine; project items record no undo.
        /// </summary>
        public UndoEngine UndoEngine
        {
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether this is a "Folder" item, whose include is a virtual path.
        /// </summary>
        internal bool IsFolder
        {
            get { return string.Equals(_itemType, "Folder", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// Gets the include resolved against the scope's directory (as it is when absolute or the scope has no path).
        /// </summary>
        internal string IncludeFullPath
        {
            get
            {
                string directory = _scope == null ? null : _scope.DirectoryPath;
                if (directory == null || Include == null || Path.IsPathRooted(Include))
                {
                    return Include;
                }

                return Path.GetFullPath(Path.Combine(directory, Include));
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Returns the named metadata value, or null when it is not set.
        /// </summary>
        public string GetMetadata(string name)
        {
            if (string.Equals(name, FullPathName, StringComparison.OrdinalIgnoreCase))
            {
                return IncludeFullPath;
            }

            KeyValuePair<string, MetadataLevel> value;
            return _metadata.TryGetValue(name, out value) ? value.Key : null;
        }

        /// <summary>
        /// Returns the named metadata value parsed as a boolean, or the default when it is not set or not a boolean.
        /// </summary>
        public bool GetMetadataAsBool(string name, bool defaultValue)
        {
            bool result;
            return bool.TryParse(GetMetadata(name), out result) ? result : defaultValue;
        }

        /// <summary>
        /// Sets the named metadata value at the given level; a null value removes it.
        /// </summary>
        public void SetMetadata(string name, string value, MetadataLevel level)
        {
            if (value == null)
            {
                _metadata.Remove(name);
                return;
            }

            _metadata[name] = new KeyValuePair<string, MetadataLevel>(value, level);
        }

        /// <summary>
        /// Moves this item to another scope.
        /// </summary>
        public void ChangeProjectScope(IProjectItemScope newScope)
        {
            string fullPath = IncludeFullPath;
            Project oldScope = (Project)_scope;
            oldScope.RemoveProjectItem(this);
            ((Project)newScope).AddItem(this);
            _scope = newScope;
            if (!IsFolder)
            {
                Include = MakeInclude(fullPath);
                return;
            }

            // A folder takes the items filed under it along.
            foreach (ProjectItem item in oldScope.Items.Where(i => string.Equals(i.GetMetadata("Filter"), Include, StringComparison.OrdinalIgnoreCase)))
            {
                item.ChangeProjectScope(newScope);
            }
        }

        /// <summary>
        /// Puts this item under a folder item (its "Filter" metadata) or its scope (which clears the filter).
        /// </summary>
        public void ChangeParent(IModel newParent)
        {
            bool moved = IsFolder && !ReferenceEquals(newParent, _parent);
            _parent = newParent;
            ProjectItem folder = newParent as ProjectItem;
            string filter = (folder == null || folder is IProjectItemScope) ? null : folder.Include;
            SetMetadata("Filter", filter, MetadataLevel.NonVolatile);
            if (moved)
            {
                // A moved folder's virtual path, and the filters beneath it, follow its new parent.
                string name = Include.TrimEnd('\\');
                name = name.Substring(name.LastIndexOf('\\') + 1);
                ((Project)_scope).RenameFolder(Include, filter == null ? name : filter.TrimEnd('\\') + "\\" + name);
            }
        }

        /// <summary>
        /// Updates the include after the item's file has moved to the specified path.
        /// </summary>
        public bool UpdateIncludeValueFromPathChange(string newFullPath)
        {
            string include = MakeInclude(newFullPath);
            if (string.Equals(include, Include))
            {
                return false;
            }

            Include = include;
            return true;
        }

        /// <summary>
        /// Returns the include for a full path: relative to the scope unless the include is absolute or unscoped.
        /// </summary>
        internal string MakeInclude(string fullPath)
        {
            string directory = _scope == null ? null : _scope.DirectoryPath;
            if (directory == null || (Include != null && Path.IsPathRooted(Include)))
            {
                return fullPath;
            }

            return MakeRelative(directory, fullPath);
        }

        /// <summary>
        /// Follows a folder rename: a folder include or "Filter" at or under the old include takes the new one.
        /// </summary>
        internal void ReplaceFolder(string include, string newInclude)
        {
            if (IsFolder)
            {
                Include = ReplaceFolder(Include, include, newInclude);
            }

            KeyValuePair<string, MetadataLevel> filter;
            if (_metadata.TryGetValue("Filter", out filter))
            {
                _metadata["Filter"] = new KeyValuePair<string, MetadataLevel>(ReplaceFolder(filter.Key, include, newInclude), filter.Value);
            }
        }

        /// <summary>
        /// Returns the path with the old folder include at its start replaced by the new one.
        /// </summary>
        private static string ReplaceFolder(string path, string include, string newInclude)
        {
            if (string.Equals(path, include, StringComparison.OrdinalIgnoreCase))
            {
                return newInclude;
            }

            return path.StartsWith(include + "\\", StringComparison.OrdinalIgnoreCase) ? newInclude + path.Substring(include.Length) : path;
        }

        /// <summary>
        /// Returns the element that saves this item with its metadata of the given level.
        /// </summary>
        internal XElement ToXml(MetadataLevel level)
        {
            XElement element = new XElement(_itemType, new XAttribute("Include", Include ?? string.Empty));
            foreach (KeyValuePair<string, KeyValuePair<string, MetadataLevel>> metadata in _metadata)
            {
                // Values with no level of their own are kept with the non-volatile ones.
                MetadataLevel own = metadata.Value.Value == MetadataLevel.None ? MetadataLevel.NonVolatile : metadata.Value.Value;
                if ((own & level) != 0)
                {
                    element.Add(new XElement(metadata.Key, metadata.Value.Key));
                }
            }

            return element;
        }

        /// <summary>
        /// Returns the path relative to the directory, or the path itself when no relative form exists.
        /// </summary>
        internal static string MakeRelative(string directory, string fullPath)
        {
            Uri from = new Uri(directory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            Uri relative = from.MakeRelativeUri(new Uri(fullPath));
            if (relative.IsAbsoluteUri)
            {
                return fullPath;
            }

            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
        #endregion // Methods
    } // ProjectItem
} // LORVIVIO.Project.Model
