using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Resources;

namespace LORVIVIO.Metadata.Model.Definitions
{
    /// <summary>
    /// Represents the definition of a enumeration constant.
    /// </summary>
    internal class EnumConstant : ModelBase, IEnumConstant
    {
        #region Constants
        /// <summary>
        /// The name of the xml attribute that holds constant's description.
        /// </summary>
        private const String XmlDescriptionAttr = "description";

        /// <summary>
        /// The name of the xml attribute that holds constant's hide from value.
        /// </summary>
        private const String XmlHideFromAttr = "hideFrom";

        /// <summary>
        /// The name of the xml attribute that holds constant's name.
        /// </summary>
        private const String XmlNameAttr = "name";

        /// <summary>
        /// The name of the xml attribute that holds constant's value.
        /// </summary>
        private const String XmlValueAttr = "value";
        #endregion // Constants

        #region Fields
        /// <summary>
        /// The plain text description for this constant.
        /// </summary>
        private String _description;

        /// <summary>
        /// The enumeration that this constant belongs to.
        /// </summary>
        private IEnumeration _enumeration;

        /// <summary>
        /// The full path to the file that contains this constant.
        /// </summary>
        private String _filename;

        /// <summary>
        /// The games this item is supposed to be hidden from.
        /// </summary>
        private String _hideFrom;

        /// <summary>
        /// Set once GetValue has run. Until then Value computes the value on its first read.
        /// </summary>
        private bool _initialisedValue;
        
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
        /// The string value that this constant was serialised with.
        /// </summary>
        private String _rawValue;

        /// <summary>
        /// A set of unrecognised attributes that were picked up on during serialisation..
        /// </summary>
        private HashSet<String> _unrecognisedAttributes;

        /// <summary>
        /// Written only by GetValue.
        /// </summary>
        private bool _validValue;

        /// <summary>
        /// The current integer value for this constant.
        /// </summary>
        private long _value;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="EnumConstant"/> class.
        /// </summary>
        /// <param name="enumeration">
        /// The enumeration that this constant belongs to.
        /// </param>
        /// <exception cref="SmartArgumentNullException">
        /// If the specified enumeration is null.
        /// </exception>
        public EnumConstant(IEnumeration enumeration)
        {
            if (enumeration == null)
            {
                throw new SmartArgumentNullException(() => enumeration);
            }
            _enumeration = enumeration;

            _unrecognisedAttributes = new HashSet<String>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumConstant"/> class.
        /// </summary>
        /// <param name="name">
        /// The name of this enum constant.
        /// </param>
        /// <param name="enumeration">
        /// The enumeration that this constant belongs to.
        /// </param>
        /// <exception cref="SmartArgumentNullException">
        /// If the specified enumeration is null.
        /// </exception>
        public EnumConstant(String name, IEnumeration enumeration)
        {
            if (enumeration == null)
            {
                throw new SmartArgumentNullException(() => enumeration);
            }
            _enumeration = enumeration;
            _name = name;

            _unrecognisedAttributes = new HashSet<String>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumConstant"/> class.
        /// </summary>
        /// <param name="other">
        /// The enumeration constant to clone.
        /// </param>
        /// <param name="enumeration">
        /// The enumeration that this constant belongs to.
        /// </param>
        /// <exception cref="SmartArgumentNullException">
        /// If the specified enumeration is null.
        /// </exception>
        public EnumConstant(EnumConstant other, IEnumeration enumeration)
        {
            if (enumeration == null)
            {
                throw new SmartArgumentNullException(() => enumeration);
            }
            
            if (other == null)
            {
                throw new SmartArgumentNullException(() => other);
            }
            
            // Filename, position and unrecognised attributes are not copied. _initialisedValue
            // stays false, so the clone recomputes Value from the raw value against the new
            // enumeration on its first read.
            this._name = other._name;
            this._description = other._description;
            this._rawValue = other._rawValue;
            this._value = other._value;
            this._hideFrom = other._hideFrom;
             _enumeration = enumeration;

            _unrecognisedAttributes = new HashSet<String>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumConstant"/> class using the
        /// specified xml reader.
        /// </summary>
        /// <param name="reader">
        /// Xml reader containing the data defining this new instance.
        /// </param>
        /// <param name="enumeration">
        /// The enumeration that this constant belongs to.
        /// </param>
        /// <exception cref="SmartArgumentNullException">
        /// If the specified enumeration is null.
        /// </exception>
        /// <exception cref="SmartArgumentNullException">
        /// If the specified reader is null.
        /// </exception>
        public EnumConstant(XmlReader reader, IEnumeration enumeration)
        {
            if (enumeration == null)
            {
                throw new SmartArgumentNullException(() => enumeration);
            }
            if (reader == null)
            {
                throw new SmartArgumentNullException(() => reader);
            }
            _enumeration = enumeration;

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

            // The set must exist before Deserialise adds to it.
            _unrecognisedAttributes = new HashSet<String>();
            this.Deserialise(reader);
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Gets or sets the plain text description for this constant.
        /// </summary>
        public String Description
        {
            get { return _description; }
            set { this.SetProperty(ref _description, value, "Description"); }
        }

        /// <summary>
        /// Gets the dictionary this definition belongs to in context.
        /// </summary>
        public IDefinitionDictionary Dictionary
        {
            get 
            {
                // The setter accepts null, so the enumeration can be missing here.
                if (_enumeration == null)
                {
                    return null;
                }
                return _enumeration.Dictionary;
            }
        }

        /// <summary>
        /// Gets the enumeration that this constant belongs to.
        /// </summary>
        public IEnumeration Enumeration
        {
            get { return _enumeration; }
            set
            {
                // The value is recomputed only when no raw text is held. A value derived from
                // position or from the name's hash depends on the enumeration. Setting Value also
                // stores its number as the raw value, so once the result changes it is fixed.
                if (this.SetProperty(ref _enumeration, value, "Enumeration"))
                {
                    if (String.IsNullOrWhiteSpace(_rawValue))
                    {
                        this.Value = GetValue(_rawValue, value);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the full path to the file that contains the definition this constant belongs in.
        /// </summary>
        public String Filename
        {
            get { return _filename; }
            set { this.SetProperty(ref _filename, value, "Filename"); }
        }

        /// <summary>
        /// Gets the array of games this item should be hidden from in a gui context.
        /// </summary>
        public String[] HideFrom
        {
            get 
            {
                // A null store yields an empty array.
                if (_hideFrom == null)
                {
                    return new String[0];
                }
                return _hideFrom.Split(new char[] { ',' }).Select(s => s.Trim()).ToArray();
            }
            set
            {
                if (value == null)
                {
                    this.SetProperty(ref _hideFrom, null, "HideFrom");
                    return;
                }

                // Stored joined with ", ", which is the form written to XML.
                this.SetProperty(ref _hideFrom, String.Join(", ", value), "HideFrom");
            }
        }

        /// <summary>
        /// Gets the line number within the definition file on which this constant is defined.
        /// </summary>
        public int LineNumber
        {
            get { return _lineNumber; }
            set { this.SetProperty(ref _lineNumber, value, "LineNumber"); }
        }

        /// <summary>
        /// Gets the line position within the definition file on which this constant is defined.
        /// </summary>
        public int LinePosition
        {
            get { return _linePosition; }
            set { this.SetProperty(ref _linePosition, value, "LinePosition"); }
        }

        public FileLocation Location
        {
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

        public String RawValue
        {
            get { return _rawValue; }
        }

        /// <summary>
        /// Gets the current integer value for this constant.
        /// </summary>
        public long Value
        {
            get
            {
                // Computed on first read, so names in the raw value are looked up when needed
                // rather than during deserialisation.
                if (!_initialisedValue)
                {
                    _value = GetValue(_rawValue, this.Enumeration);
                }

                return _value;
            }
            set
            {
                // The raw value changes when the value does, or when the value has not been worked
                // out yet. It becomes the decimal number and replaces any name expression.
                // Example: "Read|Write" with Read=1 and Write=2 becomes "3".
                if (this.SetProperty(ref _value, value, "Value") || !_initialisedValue)
                {
                    _rawValue = value.ToString();
                }
            }
        }
        #endregion // Properties

        #region Methods
        /// <summary>
        /// Creates and returns a clone of the current parameter.
        /// </summary>
        /// <returns>
        /// A clone of the current instance.
        /// </returns>
        public EnumConstant Clone()
        {
            return new EnumConstant(this, this.Enumeration);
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
        /// <param name="obj">
        /// The enumeration constant to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the value parameter is the same as this instance, 
        /// otherwise; false.
        /// </returns>
        public override bool Equals(object obj)
        {
            return this.Equals(obj as IEnumConstant);
        }

        /// <summary>
        /// Determines whether this instance and another specified object have 
        /// the same value.
        /// </summary>
        /// <param name="other">
        /// The enumeration constant to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the value parameter is the same as this instance, 
        /// otherwise; false.
        /// </returns>
        public bool Equals(EnumConstant other)
        {
            if (other == null)
            {
                return false;
            }

            // Names are compared ignoring case. Reading Value may trigger the lazy calculation on
            // both sides.
            if (!String.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (this.Value != other.Value)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether this instance and another specified IEnumConstant instance 
        /// have the same value.
        /// </summary>
        /// <param name="other">
        /// The enumeration constant to compare to this instance.
        /// </param>
        /// <returns>
        /// True if the value of the value parameter is the same as this instance, 
        /// otherwise; false.
        /// </returns>
        public bool Equals(IEnumConstant other)
        {
            // Any object that is not an EnumConstant gives false.
            return this.Equals(other as EnumConstant);
        }

        /// <summary>
        /// Calculates the hash code for this IEnumConstant instance.  The hashcode is only
        /// calculated using the Name property.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            if (_name == null)
            {
                // With no name, the hash falls back to the base implementation.
                return base.GetHashCode();
            }
            return StringComparer.OrdinalIgnoreCase.GetHashCode(_name);
        }

        /// <summary>
        /// Creates and returns a clone of the current parameter.
        /// </summary>
        /// <returns>
        /// A clone of the current instance.
        /// </returns>
        IEnumConstant IEnumConstant.Clone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Serialises the enum constant using the specified xml writer instance.
        /// </summary>
        /// <param name="writer">
        /// Xml writer instance that the data defining this object should be 
        /// streamed to.
        /// </param>
        public void Serialise(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new SmartArgumentNullException(() => writer);
            }

            // Null fields are omitted, and unrecognised attributes are not written back. The raw
            // value is written, not the computed Value, so a value derived from position writes no
            // value attribute.
            if (_name != null)
            {
                writer.WriteAttributeString(XmlNameAttr, _name);
            }

            if (_description != null)
            {
                writer.WriteAttributeString(XmlDescriptionAttr, _description);
            }

            if (_rawValue != null)
            {
                writer.WriteAttributeString(XmlValueAttr, _rawValue);
            }

            if (_hideFrom != null)
            {
                writer.WriteAttributeString(XmlHideFromAttr, _hideFrom);
            }
        } // Serialise

        /// <summary>
        /// String representation of this enum constant.
        /// </summary>
        /// <returns>
        /// The name of the enum constant.
        /// </returns>
        public override String ToString()
        {
            if (_name == null)
            {
                return base.ToString();
            }
            
            return _name;
        }

        /// <summary>
        /// Executes the validation for this enumeration constant.
        /// </summary>
        /// <param name="recursive">
        /// Flag determining whether to run the validation only on this model or to include all
        /// child models as well.
        /// </param>
        /// <returns>
        /// The result of the validation.
        /// </returns>
        public override ValidationResult Validate(bool recursive)
        {
            ValidationResult result = new ValidationResult();

            // Unrecognised attributes produce warnings only.
            foreach (String attrName in _unrecognisedAttributes)
            {
                String attrText = Resources.StringTable.UnrecognisedEnumConstantAttribute;
                attrText = attrText.FormatCurrent(attrName);
                result.AddWarning(attrText, this.Location);
            }

            // A missing name and a blank name are reported as separate errors.
            if (_name == null)
            {
                String missingNameText = Resources.StringTable.MissingEnumConstantNameError;
                result.AddError(missingNameText, this.Location);
            }
            else if (String.IsNullOrWhiteSpace(_name))
            {
                String emptyNameText = Resources.StringTable.EmptyEnumConstantNameError;
                result.AddError(emptyNameText, this.Location);
            }

            // _validValue is updated only by GetValue.
            long value = this.Value;
            if (!_validValue)
            {
                String valueText = Resources.StringTable.EnumConstantValueParseError;
                valueText = valueText.FormatCurrent(_rawValue);
                result.AddError(valueText, this.Location);
            }

            return result;
        }
        #endregion // Methods

        #region Methods - Deserialisation
        /// <summary>
        /// Deserialises this enumeration constant using the specified xml reader instance.
        /// </summary>
        /// <param name="reader">
        /// Xml reader instance that contains the data that should be used to
        /// update the state of this object.
        /// </param>
        private void Deserialise(XmlReader reader)
        {
            for (int i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                String attrName = reader.LocalName;
                String attrValue = reader.Value;

                // Matching is on LocalName and is ordinal and case-sensitive, so a prefix is
                // ignored and "Name" counts as unrecognised.
                if (String.Equals(attrName, XmlNameAttr))
                {
                    this._name = attrValue;
                }
                else if (String.Equals(attrName, XmlDescriptionAttr))
                {
                    this._description = attrValue;
                }
                else if (String.Equals(attrName, XmlValueAttr))
                {
                    this._rawValue = attrValue;
                }
                else if (String.Equals(attrName, XmlHideFromAttr))
                {
                    this._hideFrom = attrValue;
                }
                else
                {
                    // Only the attribute name is kept, and its value is dropped.
                    _unrecognisedAttributes.Add(attrName);
                }
            }

            reader.Skip();
        } // Deserialise
        #endregion // Methods

        #region Methods - Utility
        /// <summary>
        /// Tries to work out the numeric value represented by the specified string.
        /// </summary>
        /// <param name="value">
        /// The string to work out the value for.
        /// </param>
        /// <param name="enumeration">
        /// The enumeration the value in question belongs to. This is used to try and
        /// find out the enumeration constant that eludes to the numeric value represented
        /// by the string.
        /// </param>
        /// <returns>
        /// The numeric value represented by the specified string.
        /// </returns>
        private long GetValue(String value, IEnumeration enumeration)
        {
            // Set before any lookup. If the raw value names this constant itself, reading its
            // Value returns the current _value instead of recursing.
            _initialisedValue = true;
            _validValue = true;
            if (!String.IsNullOrWhiteSpace(value))
            {
                // Numbers are tried first, through the dictionary's conversion. Names are looked
                // up only when that fails.
                TryResult<long> result = this.Dictionary.TryTo<long>(value, 0);
                if (result.Success)
                {
                    return result.Value;
                }

                if (enumeration != null)
                {
                    Dictionary<String, IEnumConstant> nameToConstantLookUp =
                        new Dictionary<String, IEnumConstant>();
                    // With duplicate names the first member wins, and members with no name are left
                    // out. The default comparer makes the lookup case-sensitive.
                    foreach (IEnumConstant savedConstant in enumeration.EnumConstants)
                    {
                        if (savedConstant.Name != null && !nameToConstantLookUp.ContainsKey(savedConstant.Name))
                        {
                            nameToConstantLookUp.Add(savedConstant.Name, savedConstant);
                        }
                    }

                    // Items are combined with OR. Example: "A|B" with A=1 and B=4 gives 5. Any
                    // unknown item makes the whole value invalid and 0.
                    String[] values = value.SafeSplit('|', true);
                    long total = 0;
                    foreach (String item in values)
                    {
                        IEnumConstant constant = null;
                        if (!nameToConstantLookUp.TryGetValue(item, out constant))
                        {
                            _validValue = false;
                            return 0;
                        }
                        total |= constant.Value;
                    }
                    return total;
                }
                else
                {
                    // Non-numeric text cannot be resolved without an enumeration.
                    _validValue = false;
                    return 0;
                }
            }
            else if (enumeration == null)
            {
                // An empty raw value with no enumeration cannot be derived.
                _validValue = false;
                return 0;
            }
            else
            {
                // With no raw value, the value comes from the enumeration's generator.
                switch (enumeration.ValueGenerator)
                {
                    case EnumValueGenerator.Increment:
                    case EnumValueGenerator.Unrecognised:
                        {
                            // The value is one more than the previous member's value. Example:
                            // A=0, B=5 and C unset gives C=6. The previous member's value may
                            // itself be derived, chaining back to index 0.
                            int index = enumeration.GetIndexOf(this.Name);
                            if (index < 0)
                            {
                                // When the name is not found, the result is the member count,
                                // which is the index the member would take if appended at the end.
                                return enumeration.EnumConstants.Count;
                            }
                            else if (index == 0)
                            {
                                return 0;
                            }
                            else
                            {
                                return enumeration[index - 1].Value + 1;
                            }
                        }
                    default:
                        {
                            // Other generators take the value from the name's hash code, and a
                            // null name cannot produce one.
                            if (this.Name == null)
                            {
                                _validValue = false;
                                return 0;
                            }
                            return this.GetHashCode();
                        }
                }
            }
        }
        #endregion // Methods - Utility
    } // EnumConstant {Class}
} // LORVIVIO.Metadata.Model.Definitions {Namespace}
