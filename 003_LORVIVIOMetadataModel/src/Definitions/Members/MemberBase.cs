using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    #region Member Base Class (Metadata.Model.Definitions.Members.MemberBase)
    /// <summary>
    /// Metadata member base class, that all member parser classes should derive from.
    /// </summary>
    [DebuggerDisplay("{MetadataName} - {TypeName}")]
    public abstract class MemberBase : 
        ModelBase, 
        IMember
    {
        #region Constants
        /// <summary>
        /// Name of the xml attribute holding the member description.
        /// </summary>
        private const String XmlDescriptionAttr = "description";

        /// <summary>
        /// Name of the xml attribute holding the projects this member is hidden from.
        /// </summary>
        private const String XmlHideFromAttr = "hideFrom";

        /// <summary>
        /// Name of the xml attribute specifying whether widgets are hidden.
        /// </summary>
        private const String XmlHideWidgetsAttr = "hideWidgets";

        /// <summary>
        /// Name of the xml attribute holding the member name.
        /// </summary>
        private const String XmlNameAttr = "name";

        /// <summary>
        /// Name of the xml attribute specifying whether the member is initialised.
        /// </summary>
        private const String XmlNoInitAttr = "noInit";

        /// <summary>
        /// Name of the xml attribute holding the parser name of the member.
        /// </summary>
        private const String XmlParNameAttr = "parName";

        /// <summary>
        /// Name of the xml attribute specifying whether the member is a structure key.
        /// </summary>
        private const String XmlUiKeyAttr = "ui_key";

        /// <summary>
        /// Name of the xml attribute specifying whether the member is locked.
        /// </summary>
        private const String XmlUiLockedAttr = "ui_locked";

        /// <summary>
        /// Name of the xml attribute holding the display priority.
        /// </summary>
        private const String XmlUiPriorityAttr = "ui_priority";

        /// <summary>
        /// Name of the xml attribute holding the widget changed callback.
        /// </summary>
        private const String XmlWidgetChangedAttr = "onWidgetChanged";
        #endregion

        #region Private Data Members
        /// <summary>
        /// Attribute values are kept as the raw strings read from xml, null when absent, so that
        /// serialisation writes back exactly what was read and validation can report badly
        /// formatted text.
        /// </summary>
        private String _description;
        private String _hideFrom;
        private String _hideWidgets;
        private String _isLocked;
        private String _isStructureKey;
        private Boolean _isSubMember;
        private int _lineNumber;
        private int _linePosition;
        private String _metadataName;
        private String _name;
        private String _noInit;
        private String _parName;
        private String _priority;
        private IStructure _structure;
        private String _widgetChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Member description.
        /// </summary>
        public String Description
        {
            get { return _description; }
            set 
            {
                // SetProperty is used so that listeners get a change notification for the named
                // property.
                base.SetProperty(ref _description, value, "Description");
            }
        }

        /// <summary>
        /// Definition dictionary this member belongs too.
        /// </summary>
        public IDefinitionDictionary Dictionary
        {
            get 
            {
                // A member with no structure has no dictionary, so the typed getters that call
                // Dictionary would fail on such a member.
                if (_structure == null)
                {
                    return null;
                }
                return _structure.Dictionary;
            }
        }

        /// <summary>
        /// Filename that this member was defined in; or null if there is no file associated with it.
        /// </summary>
        public String Filename
        {
            get 
            {
                if (_structure == null)
                {
                    return null;
                }
                return _structure.Filename;
            }
        }

        /// <summary>
        /// List of projects/project types that this struct should not be visible for.
        /// </summary>
        public String[] HideFrom
        {
            get 
            {
                // A missing attribute yields an empty array rather than null, so callers can
                // enumerate without a null check.
                if (_hideFrom == null)
                {
                    return new String[] {};
                }

                // The setter joins entries with ", ", so each entry is trimmed.
                return _hideFrom.Split(new Char[] { ',' }).Select(s => s.Trim()).ToArray();
            }

            set 
            {
                if (value == null)
                {
                    // Null clears the attribute, so serialisation omits hideFrom altogether.
                    base.SetProperty(ref _hideFrom, null, "HideFrom");
                }
                else
                {
                    // Joining with ", " means an empty array stores an empty string, which is
                    // still written out as an empty attribute.
                    String val = String.Join(", ", value);
                    base.SetProperty(ref _hideFrom, val, "HideFrom");
                }
            }
        }

        /// <summary>
        /// Whether or not this member should show widgets in the parsers widget panel.
        /// </summary>
        public Boolean HideWidgets
        {
            // Boolean properties fall back to false when the attribute is missing or cannot be
            // converted by the dictionary.
            get { return Dictionary.To(_hideWidgets, false); }
            set 
            {
                // Boolean.ToString writes "True" or "False", which is what gets serialised back to
                // xml.
                base.SetProperty(ref _hideWidgets, value.ToString(), "HideWidgets");
            }
        }

        /// <summary>
        /// Whether or not this member is locked.
        /// </summary>
        public Boolean IsLocked
        {
            get { return Dictionary.To(_isLocked, false); }
            set
            {
                base.SetProperty(ref _isLocked, value.ToString(), "IsLocked");
            }
        }

        /// <summary>
        /// Whether or not this member is to be shown as a struct key for the parser.
        /// </summary>
        public Boolean IsStructureKey
        {
            get 
            {
                return Dictionary.To(_isStructureKey, false);
            }
            set 
            {
                base.SetProperty(ref _isStructureKey, value.ToString(), "IsStructureKey");
            }
        }

        /// <summary>
        /// Whether or not this member is a sub member of a member container/cotainer class (e.g. an array).
        /// </summary>
        public Boolean IsSubMember
        {
            get { return _isSubMember; }
            set
            {
                base.SetProperty(ref _isSubMember, value, "IsSubMember");
            }
        }

        /// <summary>
        /// The line number where this item started
        /// </summary>
        public int LineNumber
        {
            get { return _lineNumber; }
            set
            {
                base.SetProperty(ref _lineNumber, value, "LineNumber");
            }
        }

        /// <summary>
        /// The line position where this item started
        /// </summary>
        public int LinePosition
        {
            get { return _linePosition; }
            set
            {
                base.SetProperty(ref _linePosition, value, "LinePosition");
            }
        }

        /// <summary>
        /// Defintion location information for this member.
        /// </summary>
        public FileLocation Location
        {
            get { return new FileLocation(this.LineNumber, this.LinePosition, this.Filename); }
        }

        /// <summary>
        /// Name of definition in metadata.  May be a modified version of definition name.
        /// </summary>
        public String MetadataName
        {
            get { return _metadataName; }
        }

        /// <summary>
        /// Definition name.
        /// </summary>
        public String Name
        {
            get { return _name; }
            set
            {
                // The metadata name is worked out again as the xml constructor does, so both names
                // are notified.
                if (!this.IsSubMember && String.IsNullOrWhiteSpace(_parName))
                {
                    _metadataName = value == null ? "Item"
                        : (value.Length > 2 && value.StartsWith("m_")) ? value.Substring(2) : value;
                }

                String[] properties = new String[] { "Name", "MetadataName" };
                base.SetProperty(ref _name, value, properties);
            }
        }

        /// <summary>
        /// Whether or not to initialise this item in its parents constructor.
        /// </summary>
        public Boolean NoInit
        {
            get { return Dictionary.To(_noInit, false); }
            set 
            {
                base.SetProperty(ref _noInit, value.ToString(), "NoInit");
            }
        }

        /// <summary>
        /// Priority, used for display purposes e.g. this determines widget hierarchical ordering.
        /// </summary>
        public int Priority
        {
            // A missing priority becomes Int32.MaxValue, so members with no ui_priority sort after
            // every member that has one.
            get { return Dictionary.To(_priority, Int32.MaxValue); }
            set 
            {
                // The invariant form keeps the stored text independent of the current culture.
                base.SetProperty(ref _priority, value.ToStringInvariant(), "Priority");
            }
        }

        /// <summary>
        /// Reference to the structure that this definition is defined in.
        /// </summary>
        public IStructure Structure
        {
            get { return _structure; }
            set
            {
                // Filename and Dictionary are read through the structure, so their change
                // notifications are raised along with it.
                String[] properties = new String[] { "Structure", "Filename", "Dictionary" };
                base.SetProperty(ref _structure, value, properties);
            }
        }

        /// <summary>
        /// Gets the type name of this member.
        /// </summary>
        public abstract String TypeName
        {
            get;
        }

        /// <summary>
        /// Gets the name of the widget changed callback this member calls when its value is changed.
        /// </summary>
        public String WidgetChangedCallback
        {
            get
            {
                return _widgetChanged;
            }
            set
            {
                SetProperty(ref _widgetChanged, value, "WidgetChangedCallback");
            }
        }
        #endregion
        
        #region Constructor
        /// <summary>
        /// Constructor, defining a new instance of the Member class.
        /// </summary>
        /// <param name="structure">
        /// The structure that defined this member.
        /// </param>
        protected MemberBase(IStructure structure)
        {
            if (structure == null)
            {
                // Every member must belong to a structure; Dictionary and Filename depend on it.
                throw new SmartArgumentNullException(() => structure);
            }

            _structure = structure;
        }

        /// <summary>
        /// Protected constructor used for cloning an existing member.
        /// </summary>
        /// <param name="other">
        /// The member to copy.
        /// </param>
        /// <param name="structure">
        /// The structure that this member is to go into.
        /// </param>
        protected MemberBase(MemberBase other, IStructure structure)
        {
            if (structure == null)
            {
                throw new SmartArgumentNullException(() => structure);
            }

            if (other == null)
            {
                throw new SmartArgumentNullException(() => other);
            }

            // The copy takes the target structure, not the one owning the other member, so a clone
            // can be moved into a different structure.
            _structure = structure;
            _name = other._name;
            _parName = other._parName;
            _metadataName = other._metadataName;
            _description = other._description;
            _hideFrom = other._hideFrom;
            _widgetChanged = other._widgetChanged;
            _noInit = other._noInit;
            _hideWidgets = other._hideWidgets;
            _isStructureKey = other._isStructureKey;
            _isSubMember = other._isSubMember;
            _lineNumber = other._lineNumber;
            _linePosition = other._linePosition;
            _priority = other._priority;
            _isLocked = other._isLocked;
        }

        /// <summary>
        /// Protected constructor used for creating a new member from xml.
        /// </summary>
        /// <param name="reader">
        /// The xml reader positioned on the member definition.
        /// </param>
        /// <param name="structure">
        /// The structure that this member is to go into.
        /// </param>
        protected MemberBase(XmlReader reader, IStructure structure)
        {
            if (structure == null)
            {
                throw new SmartArgumentNullException(() => structure);
            }

            if (reader == null)
            {
                throw new SmartArgumentNullException(() => reader);
            }

            _structure = structure;
            // Readers that carry no line information leave the location as -1, -1.
            IXmlLineInfo info = (reader as IXmlLineInfo);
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

            // Each attribute is null when absent, which is what keeps it out of the serialised
            // output later.
            _name = reader.GetAttribute(XmlNameAttr);
            _description = reader.GetAttribute(XmlDescriptionAttr);
            _hideFrom = reader.GetAttribute(XmlHideFromAttr);
            _widgetChanged = reader.GetAttribute(XmlWidgetChangedAttr);
            _noInit = reader.GetAttribute(XmlNoInitAttr);
            _hideWidgets = reader.GetAttribute(XmlHideWidgetsAttr);
            _isStructureKey = reader.GetAttribute(XmlUiKeyAttr);
            _parName = reader.GetAttribute(XmlParNameAttr);
            _priority = reader.GetAttribute(XmlUiPriorityAttr);
            _isLocked = reader.GetAttribute(XmlUiLockedAttr);

            // Determine metadata name.
            if (this.IsSubMember || _name == null)
            {
                _metadataName = "Item";
                return;
            }

            // An explicit parName overrides any name, even one starting with "m_".
            if (!String.IsNullOrWhiteSpace(_parName))
            {
                _metadataName = _parName;
                return;
            }

            // The length check keeps the name from collapsing to empty; for example "m_" stays
            // "m_", while "m_size" becomes "size".
            if (_name.Length > 2)
            {
                if (_name.StartsWith("m_"))
                {
                    _metadataName = _name.Substring(2);
                    return;
                }
                else
                {
                    _metadataName = _name;
                    return;
                }
            }

            // Default to name.
            _metadataName = _name;
        }
        #endregion

        #region IMember Interface Methods
        /// <summary>
        /// Gets a value indicating whether an instance of this member should be created for
        /// each instance of the owning structure or not.
        /// </summary>
        public virtual Boolean CanBeInstanced { get { return true; } }

        /// <summary>
        /// Clones the member.
        /// </summary>
        /// <returns>
        /// A clone of the member.
        /// </returns>
        public new IMember Clone()
        {
            // If the clone returned by the base is not an IMember, the result is null.
            return base.Clone() as IMember;
        }

        /// <summary>
        /// Creates an instance of a member tunable based off this member class.
        /// </summary>
        /// <returns>
        /// The member instance.
        /// </returns>
        public virtual ITunable CreateTunable(ITunableParent tunableParent)
        {
            // The base creates no tunable; callers get null unless a derived member overrides
            // this.
            return null;
        }

        /// <summary>
        /// Creates an instance of a member tunable based off the values in the specified reader that is
        /// sitting on the next tunable that needs to be created.
        /// </summary>
        /// <param name="reader">
        /// An xml reader object sitting on the next tunable that we need to create.
        /// </param>
        /// <param name="log">
        /// A logging context.
        /// </param>
        /// <returns>
        /// The member instance.
        /// </returns>
        public virtual ITunable CreateTunable(XmlReader reader, ITunableParent tunableParent, ILog log)
        {
            return null;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">
        /// An object to compare with this instance.
        /// </param>
        /// <returns>
        /// true if obj is equal to this instance; otherwise, false.
        /// </returns>
        public override Boolean Equals(object obj)
        {
            return Equals(obj as IMember);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer that is the hash code for this instance.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the name and type name, so renaming a member changes its hash
            // while it sits in a hashed collection.
            String fullMemberName = this.ToString();
            if (fullMemberName != null)
            {
                return fullMemberName.GetHashCode();
            }
            else
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this member can be instanced, ignoring messages
        /// about invalid members.
        /// </summary>
        /// <param name="log">
        /// A logging context.
        /// </param>
        /// <returns>
        /// Always true.
        /// </returns>
        public Boolean IsValidForInstancing(ILog log)
        {
            return true;
        }

        /// <summary>
        /// Equality is left to derived members; the object overload forwards here, and a non-member
        /// becomes null.
        /// </summary>
        public abstract Boolean Equals(IMember other);
        #endregion

        #region System.Object Overriden Methods.
        /// <summary>
        /// Converts the member to a string value.
        /// </summary>
        /// <returns>
        /// The member name followed by its type name.
        /// </returns>
        public override String ToString()
        {
            return String.Format("{0} - {1}", this.Name, this.TypeName);
        }
        #endregion

        #region XML Serialisation Methods
        /// <summary>
        /// Writes this member out to the specified xml writer.
        /// </summary>
        /// <param name="writer">
        /// The xml writer to write to.
        /// </param>
        public abstract void Serialise(XmlWriter writer);

        /// <summary>
        /// Writes the attributes common to all members out to the specified xml writer.
        /// </summary>
        /// <param name="writer">
        /// The xml writer to write to.
        /// </param>
        protected void SerialiseBaseAttributes(XmlWriter writer)
        {
            if (writer == null)
            {
                // A null writer is silently ignored here, whereas ArrayMember.Serialise throws on
                // it.
                return;
            }

            if (_name != null)
            {
                writer.WriteAttributeString(XmlNameAttr, _name);
            }

            if (_description != null)
            {
                writer.WriteAttributeString(XmlDescriptionAttr, _description);
            }

            if (_hideFrom != null)
            {
                writer.WriteAttributeString(XmlHideFromAttr, _hideFrom);
            }

            if (_widgetChanged != null)
            {
                writer.WriteAttributeString(XmlWidgetChangedAttr, _widgetChanged);
            }

            if (_noInit != null)
            {
                writer.WriteAttributeString(XmlNoInitAttr, _noInit);
            }

            if (_hideWidgets != null)
            {
                writer.WriteAttributeString(XmlHideWidgetsAttr, _hideWidgets);
            }

            if (_isStructureKey != null)
            {
                writer.WriteAttributeString(XmlUiKeyAttr, _isStructureKey);
            }

            if (_parName != null)
            {
                writer.WriteAttributeString(XmlParNameAttr, _parName);
            }

            if (_priority != null)
            {
                writer.WriteAttributeString(XmlUiPriorityAttr, _priority);
            }

            if (_isLocked != null)
            {
                writer.WriteAttributeString(XmlUiLockedAttr, _isLocked);
            }
        }
        #endregion XML Serialisation

        #region Metadata Validating Methods
        /// <summary>
        /// Validates the properties common to all members, adding any errors and warnings
        /// to the specified result.
        /// </summary>
        /// <param name="result">
        /// The validation result to add to.
        /// </param>
        protected void ValidateBaseProperties(ValidationResult result)
        {
            // A name is only required for top-level instanced members; sub-members such as array
            // elements may be unnamed.
            if (this.CanBeInstanced && !this.IsSubMember)
            {
                if (_name == null)
                {
                    String message = Resources.StringTable.MissingMemberNameError;
                    result.AddError(message, this.Location);
                }
                else if (String.IsNullOrWhiteSpace(_name))
                {
                    String message = Resources.StringTable.EmptyMemberNameError;
                    result.AddError(message, this.Location);
                }
            }

            // Passing true appears to accept a missing attribute, so only text that is present but
            // cannot be converted gives a warning.
            if (!Dictionary.Validate<Boolean>(_hideWidgets, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(XmlHideWidgetsAttr, _hideWidgets, "boolean");
                result.AddWarning(message, this.Location);
            }

            if (!Dictionary.Validate<Boolean>(_isStructureKey, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(XmlUiKeyAttr, _isStructureKey, "boolean");
                result.AddWarning(message, this.Location);
            }

            if (!Dictionary.Validate<Boolean>(_noInit, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(XmlNoInitAttr, _noInit, "boolean");
                result.AddWarning(message, this.Location);
            }
        }
        #endregion
    } // MemberBase
    #endregion
} // Metadata.Model.Definitions.Members
