using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// A named constant whose value is kept as text. It belongs to one definition dictionary and
    /// can record the file position it was read from.
    /// </summary>
    internal class Constant : ModelBase, IConstant
    {
        #region Constants
        /// <summary>
        /// The name of the xml attribute that holds constant's name.
        /// </summary>
        protected const String XmlNameAttr = "name";

        /// <summary>
        /// The name of the xml attribute that holds constant's value.
        /// </summary>
        protected const String XmlValueAttr = "value";
        #endregion

        #region Fields
        /// <summary>
        /// Every constructor sets this and checks it for null, and it is never reassigned.
        /// </summary>
        private IDefinitionDictionary _dictionary;

        /// <summary>
        /// The full path to the file that contains this constant.
        /// </summary>
        private String _filename;

        /// <summary>
        /// The line number within the definition file on which this constant is defined.
        /// </summary>
        private int _lineNumber;

        /// <summary>
        /// The line position within the definition file on which this constant is defined.
        /// </summary>
        private int _linePosition;
        
        /// <summary>
        /// The name of this definition item.
        /// </summary>
        private String _name;

        /// <summary>
        /// The value for this constant.
        /// </summary>
        private String _value;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="Constant"/> class.
        /// </summary>
        /// <exception cref="SmartArgumentNullException">
        /// If the supplied dictionary is null.
        /// </exception>
        public Constant(IDefinitionDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new SmartArgumentNullException(() => dictionary);
            }

            _dictionary = dictionary;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Constant"/> class.
        /// </summary>
        /// <exception cref="SmartArgumentNullException">
        /// If the supplied dictionary is null.
        /// </exception>
        public Constant(String name, IDefinitionDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new SmartArgumentNullException(() => dictionary);
            }
            _dictionary = dictionary;
            _name = name;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Constant"/> class.
        /// </summary>
        /// <exception cref="SmartArgumentNullException">
        /// If the supplied dictionary is null.
        /// </exception>
        public Constant(String name, String value, IDefinitionDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new SmartArgumentNullException(() => dictionary);
            }
            _dictionary = dictionary;
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Constant"/> class.
        /// </summary>
        /// <exception cref="SmartArgumentNullException">
        /// If the supplied dictionary is null.
        /// </exception>
        public Constant(Constant other, IDefinitionDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new SmartArgumentNullException(() => dictionary);
            }
            _dictionary = dictionary;

            // Only the name and value are copied. Filename and position stay at their defaults.
            _name = other._name;
            _value = other._value;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Constant"/> class using the
        /// specified xml reader.
        /// </summary>
        /// <param name="reader">
        /// Xml reader containing the data defining this new instance.
        /// </param>
        /// <exception cref="LORVIVIO.Editor.SmartArgumentNullException">
        /// If the specified reader is null.
        /// </exception>
        public Constant(XmlReader reader, IDefinitionDictionary dictionary)
        {
            if (dictionary == null)
            {
                throw new SmartArgumentNullException(() => dictionary);
            }

            if (reader == null)
            {
                throw new SmartArgumentNullException(() => reader);
            }
            _dictionary = dictionary;

            // -1 marks a reader that gives no position, because 0 is also the field default.
            IXmlLineInfo info = reader as IXmlLineInfo;
            if (info != null)
            {
                _lineNumber = info.LineNumber;
                _linePosition = info.LinePosition;
            }
            else
            {
                _lineNumber = -1;
                _linePosition = -1;
            }
            
            // BaseURI must be an absolute URI. LocalPath turns a file URI into a path, and
            // GetFullPath normalises it.
            Uri uri = new Uri(reader.BaseURI);
            _filename = Path.GetFullPath(uri.LocalPath);

            // The position is read first because Deserialise moves the reader past this element.
            this.Deserialise(reader);
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets the dictionary this definition belongs to in context.
        /// </summary>
        public IDefinitionDictionary Dictionary
        {
            get { return _dictionary; }
        }

        /// <summary>
        /// Gets the full path to the file that contains the definition this constant belongs in.
        /// </summary>
        public String Filename
        {
            get { return _filename; }
            set
            {
                // Location is computed from this field, so Location is notified as well.
                string[] propertyNames = new string[] { "Filename", "Location" };
                this.SetProperty(ref _filename, value, propertyNames);
            }
        }

        /// <summary>
        /// Gets the line number within the definition file on which this constant is defined.
        /// </summary>
        public int LineNumber
        {
            get { return _lineNumber; }
            set
            {
                string[] propertyNames = new string[] { "LineNumber", "Location" };
                this.SetProperty(ref _lineNumber, value, propertyNames);
            }
        }

        /// <summary>
        /// Gets the line position within the definition file on which this constant is defined.
        /// </summary>
        public int LinePosition
        {
            get { return _linePosition; }
            set
            {
                string[] propertyNames = new string[] { "LinePosition", "Location" };
                this.SetProperty(ref _linePosition, value, propertyNames);
            }
        }

        public FileLocation Location
        {
            // A new FileLocation is built on each read, so there is nothing cached to invalidate
            // when a part changes.
            get { return new FileLocation(this.LineNumber, this.LinePosition, this.Filename); }
        }

        /// <summary>
        /// Gets the name of this constant.
        /// </summary>
        public String Name
        {
            get { return _name; }
            set { this.SetProperty(ref _name, value, "Name"); }
        }

        /// <summary>
        /// Gets the value for this constant.
        /// </summary>
        public String Value
        {
            get { return _value; }
            set { this.SetProperty(ref _value, value, "Value"); }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates and returns a clone of the current parameter.
        /// </summary>
        /// <returns>
        /// A clone of the current instance.
        /// </returns>
        public Constant Clone()
        {
            // The clone shares this constant's dictionary.
            return new Constant(this, this.Dictionary);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public override object DeepClone()
        {
            return Clone();
        }

        /// <summary>
        /// Determines whether this instance and another specified object have 
        /// the same value.
        /// </summary>
        /// <param name="other">
        /// The constant to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the value parameter is the same as this instance, 
        /// otherwise; false.
        /// </returns>
        public bool Equals(Constant other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality uses only the name, with an ordinal case-sensitive comparison. Two
            // constants with the same name and different values are equal.
            if (!String.Equals(this.Name, other.Name))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether this instance and another specified constant instance 
        /// have the same value.
        /// </summary>
        /// <param name="other">
        /// The constant to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the value parameter is the same as this instance, 
        /// otherwise; false.
        /// </returns>
        public bool Equals(IConstant other)
        {
            // Any other IConstant implementation casts to null and compares unequal.
            return this.Equals(other as Constant);
        }

        /// <summary>
        /// Creates and returns a clone of the current parameter.
        /// </summary>
        /// <returns>
        /// A clone of the current instance.
        /// </returns>
        IConstant IConstant.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Serialises the constant using the specified xml writer instance.
        /// </summary>
        /// <param name="writer">
        /// Xml writer instance that the data defining this object should be 
        /// streamed to.
        /// </param>
        /// <param name="saveFileInfo">
        /// A value indicating whether this constant should save its definition file, line
        /// and position position as serialised data.
        /// </param>
        public void Serialise(XmlWriter writer, bool saveFileInfo)
        {
            if (writer == null)
            {
                throw new SmartArgumentNullException(() => writer);
            }

            // Null fields are omitted, and a missing attribute reads back as null from
            // GetAttribute.
            if (_name != null)
            {
                writer.WriteAttributeString(XmlNameAttr, _name);
            }

            if (_value != null)
            {
                writer.WriteAttributeString(XmlValueAttr, _value);
            }
        } // Serialise
        #endregion // Methods

        #region Methods - Deserialisation
        /// <summary>
        /// Deserialises this constant using the specified xml reader instance.
        /// </summary>
        /// <param name="reader">
        /// Xml reader instance that contains the data that should be used to
        /// update the state of this object.
        /// </param>
        private void Deserialise(XmlReader reader)
        {
            // GetAttribute returns null for an absent attribute.
            this._name = reader.GetAttribute(XmlNameAttr);
            this._value = reader.GetAttribute(XmlValueAttr);
            // Skip moves past this element and its children.
            reader.Skip();
        } // Deserialise(XmlReader)
        #endregion // Methods
    } // Constant {Class}
} // LORVIVIO.Metadata.Model.Definitions {Namespace}
