using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Converters;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// The definitions loaded from .psc files.
    /// </summary>
    public class DefinitionDictionary : IDefinitionDictionary
    {
        #region Constants
        /// <summary>
        /// Name of the constant elements.
        /// </summary>
        private const String XmlConstantElement = "constant";

        /// <summary>
        /// Name of the enumeration elements.
        /// </summary>
        private const String XmlEnumerationElement = "enumeration";

        /// <summary>
        /// Name of the structure elements.
        /// </summary>
        private const String XmlStructureElement = "structure";
        #endregion

        #region Private Fields
        /// <summary>
        /// The loaded constants.
        /// </summary>
        private readonly List<IConstant> _constants = new List<IConstant>();

        /// <summary>
        /// The converters of attribute text; their numerical constants are the loaded constants.
        /// </summary>
        private readonly ConverterCollection _converters = new ConverterCollection();

        /// <summary>
        /// The enumerations by full and short type name; null until asked for after a load.
        /// </summary>
        private Dictionary<String, IEnumeration> _enumerationLookup;

        /// <summary>
        /// The loaded enumerations.
        /// </summary>
        private readonly List<IEnumeration> _enumerations = new List<IEnumeration>();

        /// <summary>
        /// The structures by full and short type name; null until asked for after a load.
        /// </summary>
        private Dictionary<String, IStructure> _structureLookup;

        /// <summary>
        /// The loaded structures.
        /// </summary>
        private readonly List<IStructure> _structures = new List<IStructure>();

        /// <summary>
        /// Guards the lists and lookups.
        /// </summary>
        private readonly Object _syncRoot = new Object();
        #endregion

        #region Properties
        /// <summary>
        /// Gets a snapshot of the loaded constants.
        /// </summary>
        public IReadOnlyList<IConstant> Constants
        {
            get { lock (_syncRoot) { return _constants.ToArray(); } }
        }

        /// <summary>
        /// Gets a snapshot of the loaded enumerations.
        /// </summary>
        public IReadOnlyList<IEnumeration> Enumerations
        {
            get { lock (_syncRoot) { return _enumerations.ToArray(); } }
        }

        /// <summary>
        /// Gets a snapshot of the loaded structures.
        /// </summary>
        public IReadOnlyList<IStructure> Structures
        {
            get { lock (_syncRoot) { return _structures.ToArray(); } }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the constants defined in the specified file.
        /// </summary>
        public IReadOnlyList<IConstant> GetConstantsFromFile(String fullPath)
        {
            return FromFile(this.Constants, c => c.Filename, fullPath);
        }

        /// <summary>
        /// Gets the enumeration with the specified full or short type name, or null.
        /// </summary>
        public IEnumeration GetEnumeration(String dataType)
        {
            lock (_syncRoot)
            {
                _enumerationLookup = _enumerationLookup ?? BuildLookup(_enumerations, e => e.DataType, e => e.ShortDataType);
                return Find(_enumerationLookup, dataType);
            }
        }

        /// <summary>
        /// Gets the enumerations defined in the specified file.
        /// </summary>
        public IReadOnlyList<IEnumeration> GetEnumerationsFromFile(String fullPath)
        {
            return FromFile(this.Enumerations, e => e.Filename, fullPath);
        }

        /// <summary>
        /// Gets the structure with the specified full or short type name, or null.
        /// </summary>
        public IStructure GetStructure(String dataType)
        {
            lock (_syncRoot)
            {
                _structureLookup = _structureLookup ?? BuildLookup(_structures, s => s.DataType, s => s.ShortDataType);
                return Find(_structureLookup, dataType);
            }
        }

        /// <summary>
        /// Gets the structures defined in the specified file.
        /// </summary>
        public IReadOnlyList<IStructure> GetStructuresFromFile(String fullPath)
        {
            return FromFile(this.Structures, s => s.Filename, fullPath);
        }

        /// <summary>
        /// Loads the definitions of a .psc file, replacing those loaded from it before.
        /// </summary>
        public void LoadFile(String fullPath)
        {
            String path = Path.GetFullPath(fullPath);
            List<IStructure> structures = new List<IStructure>();
            List<IEnumeration> enumerations = new List<IEnumeration>();
            List<IConstant> constants = new List<IConstant>();
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                reader.MoveToContent();
                XmlChildReader.ReadChildren(reader, child =>
                {
                    switch (child.LocalName)
                    {
                        case XmlStructureElement:
                            structures.Add(new Structure(child, this));
                            return true;
                        case XmlEnumerationElement:
                            enumerations.Add(new Enumeration(child, this));
                            return true;
                        case XmlConstantElement:
                            constants.Add(new Constant(child, this));
                            return true;
                        default:
                            return false;
                    }
                });
            }

            lock (_syncRoot)
            {
                _structures.RemoveAll(s => IsFile(s.Filename, path));
                _enumerations.RemoveAll(e => IsFile(e.Filename, path));
                _constants.RemoveAll(c => IsFile(c.Filename, path));
                _structures.AddRange(structures);
                _enumerations.AddRange(enumerations);
                _constants.AddRange(constants);
                _structureLookup = null;
                _enumerationLookup = null;
                _converters.Constants.Reset(_constants.Select(c => new KeyValuePair<String, String>(c.Name, c.Value)));
            }
        }

        /// <summary>
        /// Loads the definitions of a .psc file on a worker thread.
        /// </summary>
        public Task LoadFileAsync(String fullPath)
        {
            return Task.Run(() => this.LoadFile(fullPath));
        }

        /// <summary>
        /// Converts attribute text, giving the fallback when it is null or does not convert.
        /// </summary>
        public T To<T>(String value, T fallback)
        {
            return _converters.GetConverter<T>().Convert(value, fallback, null);
        }

        /// <summary>
        /// Converts a comma list of exactly count values, or one value for all.
        /// </summary>
        public T[] To<T>(String value, int count, T fallback)
        {
            return _converters.GetConverter<T>().Convert(value, count, fallback, null);
        }

        /// <summary>
        /// Tries to convert attribute text.
        /// </summary>
        public TryResult<T> TryTo<T>(String value, T fallback)
        {
            return _converters.GetConverter<T>().TryConvert(value, fallback, null);
        }

        /// <summary>
        /// Gets a value indicating whether attribute text converts to T; null is valid when allowMissing is true.
        /// </summary>
        public Boolean Validate<T>(String value, Boolean allowMissing)
        {
            return value == null ? allowMissing : this.TryTo(value, default(T)).Success;
        }

        /// <summary>
        /// Gets a value indicating whether attribute text converts to count values of T.
        /// </summary>
        public Boolean Validate<T>(String value, int count, Boolean allowMissing)
        {
            if (value == null)
            {
                return allowMissing;
            }

            return _converters.GetConverter<T>().TryConvert(value, count, default(T), null).Success;
        }

        /// <summary>
        /// Validates every definition and reports duplicate names, writing errors and warnings to the log.
        /// </summary>
        public ValidationResult Validate(ILog log, Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            IReadOnlyList<IStructure> structures = this.Structures;
            IReadOnlyList<IEnumeration> enumerations = this.Enumerations;
            IReadOnlyList<IConstant> constants = this.Constants;
            AddDuplicateErrors(result, "structure", structures, s => s.DataType, s => s.Location);
            AddDuplicateErrors(result, "enumeration", enumerations, e => e.DataType, e => e.Location);
            AddDuplicateErrors(result, "constant", constants, c => c.Name, c => ((Constant)c).Location);
            foreach (IStructure structure in structures)
            {
                result.AddChildResults(structure.Validate(recursive));
            }

            foreach (IEnumeration enumeration in enumerations)
            {
                result.AddChildResults(enumeration.Validate(recursive));
            }

            foreach (IValidationError error in result.Errors)
            {
                log.Error("{0}: {1}", error.Location, error.Message);
            }

            foreach (IValidationError warning in result.Warnings)
            {
                log.Warning("{0}: {1}", warning.Location, warning.Message);
            }

            return result;
        }

        /// <summary>
        /// Adds an error for each definition whose name an earlier one has.
        /// </summary>
        private static void AddDuplicateErrors<T>(
            ValidationResult result, String kind, IEnumerable<T> items, Func<T, String> name, Func<T, FileLocation> location)
        {
            HashSet<String> seen = new HashSet<String>();
            foreach (T item in items)
            {
                if (name(item) != null && !seen.Add(name(item)))
                {
                    String message = Resources.StringTable.DuplicateDefinitionError;
                    result.AddError(message.FormatCurrent(kind, name(item)), location(item));
                }
            }
        }

        /// <summary>
        /// Builds a lookup by full name, then by short name where no full name is the same.
        /// </summary>
        private static Dictionary<String, T> BuildLookup<T>(List<T> items, Func<T, String> fullName, Func<T, String> shortName)
        {
            Dictionary<String, T> lookup = new Dictionary<String, T>();
            foreach (Func<T, String> name in new[] { fullName, shortName })
            {
                foreach (T item in items)
                {
                    if (name(item) != null && !lookup.ContainsKey(name(item)))
                    {
                        lookup.Add(name(item), item);
                    }
                }
            }

            return lookup;
        }

        /// <summary>
        /// Finds a definition by name, or null.
        /// </summary>
        private static T Find<T>(Dictionary<String, T> lookup, String name) where T : class
        {
            T item;
            return (name != null && lookup.TryGetValue(name, out item)) ? item : null;
        }

        /// <summary>
        /// Gets the definitions of a file.
        /// </summary>
        private static IReadOnlyList<T> FromFile<T>(IEnumerable<T> items, Func<T, String> filename, String fullPath)
        {
            String path = Path.GetFullPath(fullPath);
            return items.Where(i => IsFile(filename(i), path)).ToArray();
        }

        /// <summary>
        /// Gets a value indicating whether a definition's file is the specified full path.
        /// </summary>
        private static Boolean IsFile(String filename, String fullPath)
        {
            return String.Equals(filename, fullPath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion
    } // DefinitionDictionary
} // LORVIVIO.Metadata.Model.Definitions
