using System;
using System.Collections.Generic;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// Base of the member kinds: keeps the kind's raw .psc attributes and reads them through the converters.
    /// </summary>
    public abstract class AttributedMemberBase : MemberBase
    {
        #region Constants
        /// <summary>
        /// Name of the boolean attribute marking a member whose value is a colour.
        /// </summary>
        protected const String XmlColourAttr = "colour";

        /// <summary>
        /// Name of the attribute holding the initial value.
        /// </summary>
        protected const String XmlInitAttr = "init";

        /// <summary>
        /// Name of the attribute holding the maximum.
        /// </summary>
        protected const String XmlMaxAttr = "max";

        /// <summary>
        /// Name of the attribute holding the minimum.
        /// </summary>
        protected const String XmlMinAttr = "min";

        /// <summary>
        /// Name of the attribute holding the step.
        /// </summary>
        protected const String XmlStepAttr = "step";

        /// <summary>
        /// Name of the attribute naming a referenced structure or enumeration.
        /// </summary>
        protected const String XmlTypeAttr = "type";
        #endregion

        #region Private Fields
        /// <summary>
        /// The attributes of a plain value member.
        /// </summary>
        private static readonly String[] InitAttributes = { XmlInitAttr };

        /// <summary>
        /// The attributes of a member with a range.
        /// </summary>
        protected static readonly String[] RangeAttributes = { XmlInitAttr, XmlMinAttr, XmlMaxAttr, XmlStepAttr };

        /// <summary>
        /// The attributes of a member with a range that may represent a colour.
        /// </summary>
        protected static readonly String[] ColourAttributes =
            { XmlInitAttr, XmlMinAttr, XmlMaxAttr, XmlStepAttr, XmlColourAttr };

        /// <summary>
        /// The raw attribute values by attribute name.
        /// </summary>
        private Dictionary<String, String> _attributes;
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor.
        /// </summary>
        protected AttributedMemberBase(AttributedMemberBase other, IStructure structure)
            : base(other, structure)
        {
            _attributes = new Dictionary<String, String>(other._attributes);
        }

        /// <summary>
        /// Reads the member from its .psc element and leaves the reader after the element.
        /// </summary>
        protected AttributedMemberBase(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
            _attributes = new Dictionary<String, String>();
            foreach (String name in this.AttributeNames)
            {
                String value = reader.GetAttribute(name);
                if (value != null)
                {
                    _attributes[name] = value;
                }
            }

            this.DeserialiseContent(reader);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the value is edited as a colour (the "colour" attribute).
        /// </summary>
        public Boolean RepresentsColourValue
        {
            get { return this.GetValue(XmlColourAttr, false); }
        }

        /// <summary>
        /// Gets the names of the attributes this kind reads, in the order they are written; by default just "init".
        /// </summary>
        protected virtual String[] AttributeNames
        {
            get { return InitAttributes; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Compares by reference, as the array member does.
        /// </summary>
        public override Boolean Equals(IMember other)
        {
            return Object.ReferenceEquals(this, other);
        }

        /// <summary>
        /// Writes the common attributes, this kind's attributes and its content.
        /// </summary>
        public override void Serialise(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new SmartArgumentNullException(() => writer);
            }

            this.SerialiseBaseAttributes(writer);
            foreach (String name in this.AttributeNames)
            {
                String value = this.GetAttribute(name);
                if (value != null)
                {
                    writer.WriteAttributeString(name, value);
                }
            }

            this.SerialiseContent(writer);
        }

        /// <summary>
        /// Validates the common properties and this kind's attributes.
        /// </summary>
        public override ValidationResult Validate(Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            this.ValidateBaseProperties(result);
            this.ValidateFormat<Boolean>(result, XmlColourAttr, "boolean");
            this.ValidateAttributes(result, recursive);
            return result;
        }

        /// <summary>
        /// Reads the content of the element; by default it is skipped.
        /// </summary>
        protected virtual void DeserialiseContent(XmlReader reader)
        {
            reader.Skip();
        }

        /// <summary>
        /// Gets the raw value of an attribute, or null when it is absent.
        /// </summary>
        protected String GetAttribute(String name)
        {
            String value;
            _attributes.TryGetValue(name, out value);
            return value;
        }

        /// <summary>
        /// Converts an attribute, giving the fallback when it is absent or does not parse.
        /// </summary>
        protected T GetValue<T>(String name, T fallback)
        {
            return this.Dictionary.To(this.GetAttribute(name), fallback);
        }

        /// <summary>
        /// Reads the element type of a container: the first child element the factory can build.
        /// </summary>
        protected IMember ReadElementType(XmlReader reader)
        {
            IMember elementType = null;
            XmlChildReader.ReadChildren(reader, child =>
            {
                if (elementType != null)
                {
                    return false;
                }

                elementType = MemberFactory.Create(child, this.Structure);
                if (elementType != null)
                {
                    elementType.IsSubMember = true;
                }

                return elementType != null;
            });
            return elementType;
        }

        /// <summary>
        /// Writes the content of the element; by default there is none.
        /// </summary>
        protected virtual void SerialiseContent(XmlWriter writer)
        {
        }

        /// <summary>
        /// Validates this kind's attributes; by default there is nothing to check.
        /// </summary>
        protected virtual void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
        }

        /// <summary>
        /// Adds a warning when an attribute is present but does not convert to T.
        /// </summary>
        protected void ValidateFormat<T>(ValidationResult result, String name, String typeWord)
        {
            String value = this.GetAttribute(name);
            if (!this.Dictionary.Validate<T>(value, true))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(name, value, typeWord);
                result.AddWarning(message, this.Location);
            }
        }

        /// <summary>
        /// Adds an error when an attribute naming a definition is missing, empty or names none (resolved is null).
        /// </summary>
        protected void ValidateReference(ValidationResult result, String name, Object resolved, Boolean required)
        {
            String value = this.GetAttribute(name);
            String message = null;
            if (value == null)
            {
                message = required ? Resources.StringTable.MissingRequiredAttributeError : null;
            }
            else if (String.IsNullOrWhiteSpace(value))
            {
                message = Resources.StringTable.EmptyRequiredAttributeError;
            }
            else if (resolved == null)
            {
                message = Resources.StringTable.UnrecognisedRequiredAttributeError;
            }

            if (message != null)
            {
                result.AddError(message.FormatCurrent(name, this.TypeName, value), this.Location);
            }
        }
        #endregion
    } // AttributedMemberBase
} // LORVIVIO.Metadata.Model.Definitions.Members
