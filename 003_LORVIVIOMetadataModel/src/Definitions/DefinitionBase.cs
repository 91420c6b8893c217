using System;
using System.IO;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// Base of the structure and enumeration definitions: type name, owning dictionary and file position.
    /// </summary>
    public abstract class DefinitionBase : ModelBase
    {
        #region Constants
        /// <summary>
        /// Name of the attribute holding the full type name.
        /// </summary>
        private const String XmlTypeAttr = "type";
        #endregion

        #region Private Fields
        /// <summary>
        /// The raw type name, null when absent.
        /// </summary>
        private String _dataType;

        /// <summary>
        /// The dictionary the definition belongs to.
        /// </summary>
        private IDefinitionDictionary _dictionary;

        /// <summary>
        /// The full path of the defining file.
        /// </summary>
        private String _filename;

        /// <summary>
        /// The position of the definition in its file.
        /// </summary>
        private int _lineNumber;

        /// <summary>
        /// The column of the definition in its file.
        /// </summary>
        private int _linePosition;
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected DefinitionBase(DefinitionBase other)
        {
            _dataType = other._dataType;
            _dictionary = other._dictionary;
            _filename = other._filename;
            _lineNumber = other._lineNumber;
            _linePosition = other._linePosition;
        }

        /// <summary>
        /// Reads the type name and position from the reader's element (whose BaseURI is an absolute file).
        /// </summary>
        protected DefinitionBase(XmlReader reader, IDefinitionDictionary dictionary)
        {
            _dictionary = dictionary;
            _dataType = reader.GetAttribute(XmlTypeAttr);
            _filename = Path.GetFullPath(new Uri(reader.BaseURI).LocalPath);
            IXmlLineInfo info = reader as IXmlLineInfo;
            _lineNumber = info != null ? info.LineNumber : -1;
            _linePosition = info != null ? info.LinePosition : -1;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the full type name, e.g. "Vehicles::CarData".
        /// </summary>
        public String DataType
        {
            get { return _dataType; }
        }

        /// <summary>
        /// Gets the dictionary the definition belongs to.
        /// </summary>
        public IDefinitionDictionary Dictionary
        {
            get { return _dictionary; }
        }

        /// <summary>
        /// Gets the full path of the defining file.
        /// </summary>
        public String Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// Gets the location of the definition.
        /// </summary>
        public FileLocation Location
        {
            get { return new FileLocation(_lineNumber, _linePosition, _filename); }
        }

        /// <summary>
        /// Gets the type name after the last "::", e.g. "CarData".
        /// </summary>
        public String ShortDataType
        {
            get
            {
                if (_dataType == null)
                {
                    return null;
                }

                int index = _dataType.LastIndexOf("::", StringComparison.Ordinal);
                return index < 0 ? _dataType : _dataType.Substring(index + 2);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds an error for a missing or empty type name.
        /// </summary>
        protected void ValidateDataType(ValidationResult result, String kind)
        {
            if (_dataType == null)
            {
                String message = Resources.StringTable.MissingRequiredAttributeError;
                result.AddError(message.FormatCurrent(XmlTypeAttr, kind), this.Location);
            }
            else if (String.IsNullOrWhiteSpace(_dataType))
            {
                String message = Resources.StringTable.EmptyRequiredAttributeError;
                result.AddError(message.FormatCurrent(XmlTypeAttr, kind), this.Location);
            }
        }

        /// <summary>
        /// Adds an error for an attribute whose value is not recognised.
        /// </summary>
        protected void AddUnrecognisedError(ValidationResult result, String name, String kind, String value)
        {
            String message = Resources.StringTable.UnrecognisedRequiredAttributeError;
            result.AddError(message.FormatCurrent(name, kind, value), this.Location);
        }

        /// <summary>
        /// Gets the type name.
        /// </summary>
        public override String ToString()
        {
            return _dataType ?? base.ToString();
        }
        #endregion
    } // DefinitionBase
} // LORVIVIO.Metadata.Model.Definitions
