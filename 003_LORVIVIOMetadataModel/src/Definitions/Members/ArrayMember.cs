using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Xml;
using LORVIVIO.Base;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    #region Array Member Class (Metadata.Model.Definitions.Members.ArrayMember)
    /// <summary>
    /// Array type member 
    /// </summary>
    public class ArrayMember : 
        MemberBase,
        IEquatable<ArrayMember>
    {
        #region Constants
        /// <summary>
        /// Array type specifying a fixed array type.
        /// </summary>
        private const String ArrayTypeFixed = "atFixedArray";

        /// <summary>
        /// Array type specifying a rage::atArray.
        /// </summary>
        private const String ArrayTypeAtArray = "atArray";

        /// <summary>
        /// Array type specifying a member array.
        /// </summary>
        private const String ArrayTypeMember = "member";

        /// <summary>
        /// Array type specifying a rage::pgPointer.
        /// </summary>
        private const String ArrayTypePointer = "pointer";

        /// <summary>
        /// Array type specifying a rage::atRangeArray.
        /// </summary>
        private const String ArrayTypeRanged = "atRangeArray";

        /// <summary>
        /// Name of the xml attribute specifying whether the array widgets are grouped.
        /// </summary>
        private const String XmlGroupWidgetsAttr = "addGroupWidget";

        private const String XmlIndexBitsAttr = "indexBits";

        private const String XmlSizeAttr = "size";

        private const String XmlSizeVariableAttr = "sizeVar";

        private const String XmlTypeAttr = "type";

        private const String XmlValuesPerLineAttr = "xValuesPerLine";
        #endregion Constants

        #region Private Data Members
        private String _addGroupWidgets;

        /// <summary>
        /// The member object specifying the array element type.
        /// </summary>
        private IMember _elementType;

        private String _indexBits;

        private String _size;

        private String _sizeVariable;

        private String _type;

        private String _valuesPerLine;
        #endregion Private Data Members

        #region Properties
        /// <summary>
        /// Whether the array widgets should be grouped together.
        /// </summary>
        public Boolean AddGroupWidgets
        {
            // Unlike the base booleans, grouping defaults to true when the attribute is missing.
            get { return Dictionary.To<Boolean>(_addGroupWidgets, true); }
            set 
            {
                base.SetProperty(ref _addGroupWidgets, value.ToString(), "AddGroupWidgets");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the array can be null.
        /// </summary>
        public Boolean CanBeNull
        {
            get
            {
                // Only pointer arrays report that they can be null.
                if (this.Type == ArrayType.Pointer)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Member objecting specifying the array element type.
        /// </summary>
        public IMember ElementType
        {
            get { return _elementType; }
            set
            {
                base.SetProperty(ref _elementType, value, "ElementType");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this array member is or is not a fixed array.
        /// </summary>
        public Boolean HasFixedLength
        {
            get
            {
                // Any positive size makes the array fixed, whatever its type; with a size of 0,
                // only atArray and pointer types are treated as variable.
                if (this.Size > 0)
                {
                    return true;
                }

                switch (this.Type)
                {
                    case ArrayType.AtArray:
                        return false;
                    case ArrayType.Pointer:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Gets a number indicating how many bytes we should use to specify the index in the
        /// table of contents
        /// </summary>
        /// <remarks>
        /// Only valid when the array type is a pointer.
        /// </remarks>
        public Int32 IndexBits
        {
            // When indexBits is missing, 16 is used.
            get { return Dictionary.To(_indexBits, 16); }
            set 
            {
                base.SetProperty(ref _indexBits, value.ToString(), "IndexBits");
            }
        }

        /// <summary>
        /// The size of the array.
        /// </summary>
        /// <remarks>
        /// This value is only valid for array items that have a type set to anything but
        /// ArrayType.AtArray; a rage::atArray can be any size at runtime.
        /// </remarks>
        public UInt16 Size
        {
            // A missing or unconvertible size reads as 0, so 0 cannot be told apart from "not
            // given".
            get { return Dictionary.To(_size, (UInt16)0); }
            set 
            {
                base.SetProperty(ref _size, value.ToString(), "Size");
            }
        }

        /// <summary>
        /// Gets a value indicating which an array tunable uses to specify its size.
        /// </summary>
        /// <remarks>
        /// Only valid when the array type is a pointer.
        /// </remarks>
        public String SizeVariable
        {
            get { return _sizeVariable; }
            set 
            {
                base.SetProperty(ref _sizeVariable, value, "SizeVariable");
            }
        }

        /// <summary>
        /// Gets the type of the array this object defining.
        /// </summary>
        public ArrayType Type
        {
            // The enum is worked out from the stored string on every read; a missing attribute
            // gives Unknown, and any other text gives Unrecognised.
            get { return this.GetTypeFromString(_type); }
            set
            {
                // Setting Unknown or Unrecognised stores null, which drops the type attribute from
                // the output.
                base.SetProperty(ref _type, this.GetStringFromType(value), "Type");
            }
        }

        /// <summary>
        /// Returns the specific typename of this member class.
        /// </summary>
        public override String TypeName
        {
            get
            {
                return "array";
            }
        }
        
        /// <summary>
        /// Gets an index value specifying how the array should be displayed in parsers.
        /// </summary>
        public Int32 ValuesPerLine
        {
            // Converted as UInt16 with a default of 1, so values above 65535 or negative values
            // fall back to 1.
            get { return Dictionary.To(_valuesPerLine, (UInt16)1); }
            set 
            {
                base.SetProperty(ref _valuesPerLine, value.ToString(), "ValuesPerLine");
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Constructor, defining a new instance of the <see cref="ArrayMember"/> class.
        /// </summary>
        /// <param name="structure">
        /// The structure that defined this member.
        /// </param>
        public ArrayMember(IStructure structure)
            : base(structure)
        {
        }

        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="ArrayMember"/> class, by
        /// making a deep copy of an existing array member.
        /// </summary>
        /// <param name="other">
        /// The array member to copy.
        /// </param>
        /// <param name="structure">
        /// The structure that this member is to go into.
        /// </param>
        public ArrayMember(ArrayMember other, IStructure structure)
            : base(other, structure)
        {
            _size = other._size;
            _addGroupWidgets = other._addGroupWidgets;
            _type = other._type;
            _indexBits = other._indexBits;
            _valuesPerLine = other._valuesPerLine;
            _sizeVariable = other._sizeVariable;
            // The element type is cloned rather than shared, so edits to the copy's element do not
            // affect the original.
            _elementType = other._elementType == null ? null : other._elementType.Clone();
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="ArrayMember"/> class by
        /// taking all of the required parameters from the specified xml reader.
        /// </summary>
        /// <param name="reader">
        /// The xml reader positioned on the array definition.
        /// </param>
        /// <param name="structure">
        /// The structure that this member is to go into.
        /// </param>
        public ArrayMember(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
            // The base constructor reads the shared attributes first; Deserialise then reads the
            // array attributes and moves the reader past this element.
            Deserialise(reader);
        }
        #endregion Constructors

        #region IMember Interface
        /// <summary>
        /// Clones this ArrayMember object.
        /// </summary>
        /// <returns>
        /// A copy of this array member.
        /// </returns>
        public new ArrayMember Clone()
        {
            // The clone stays in the same structure as this member.
            return new ArrayMember(this, this.Structure);
        }

        /// <summary>
        /// Creates a new array tunable for this member.
        /// </summary>
        /// <param name="parent">
        /// The parent of the new tunable.
        /// </param>
        /// <returns>
        /// The new array tunable.
        /// </returns>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new ArrayTunable(this, parent);
        }

        /// <summary>
        /// Creates a new array tunable for this member from the specified xml reader.
        /// </summary>
        /// <param name="reader">
        /// The xml reader positioned on the tunable data.
        /// </param>
        /// <param name="parent">
        /// The parent of the new tunable.
        /// </param>
        /// <param name="log">
        /// A logging context.
        /// </param>
        /// <returns>
        /// The new array tunable.
        /// </returns>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new ArrayTunable(reader, this, parent, log);
        }

        public override object DeepClone()
        {
            return this.Clone();
        }

        /// <summary>
        /// Gets a value indicating whether the current object is equal to another object
        /// of the same type.
        /// </summary>
        /// <param name="other">
        /// The array member to compare with.
        /// </param>
        /// <returns>
        /// true if both refer to the same instance; otherwise, false.
        /// </returns>
        public Boolean Equals(ArrayMember other)
        {
            if (other == null)
            {
                return false;
            }

            // Equality is by reference only, so two members with the same definitions are still
            // unequal.
            return Object.ReferenceEquals(other, this);
        }

        /// <summary>
        /// Gets a value indicating whether the current object is equal to another object
        /// of the same type.
        /// </summary>
        /// <param name="other">
        /// The member to compare with.
        /// </param>
        /// <returns>
        /// true if both refer to the same instance; otherwise, false.
        /// </returns>
        public override Boolean Equals(IMember other)
        {
            return Equals(other as ArrayMember);
        }
        #endregion IMember Interface

        #region XML Serialisation Methods
        /// <summary>
        /// Writes this array member out to the specified xml writer.
        /// </summary>
        /// <param name="writer">
        /// The xml writer to write to.
        /// </param>
        public override void Serialise(XmlWriter writer)
        {
            if (writer == null)
            {
                throw new SmartArgumentNullException(() => writer);
            }

            // All attributes have to be written before the child element; attributes cannot follow
            // a started child.
            SerialiseBaseAttributes(writer);

            if (_type != null) 
            {
                writer.WriteAttributeString(ArrayMember.XmlTypeAttr, _type);
            }

            if (_size != null)
            {
                writer.WriteAttributeString(ArrayMember.XmlSizeAttr, _size);
            }

            if (_addGroupWidgets != null)
            {
                writer.WriteAttributeString(ArrayMember.XmlGroupWidgetsAttr, _addGroupWidgets);
            }

            if (_indexBits != null)
            {
                writer.WriteAttributeString(ArrayMember.XmlIndexBitsAttr, _indexBits);
            }

            if (_sizeVariable != null) 
            {
                writer.WriteAttributeString(ArrayMember.XmlSizeVariableAttr, _sizeVariable);
            }

            if ( _valuesPerLine != null )
            {
                writer.WriteAttributeString(ArrayMember.XmlValuesPerLineAttr, this._valuesPerLine);
            }

            if (this.ElementType != null)
            {
                // The element type is written as a single child element, named by the factory for
                // its member kind.
                writer.WriteStartElement(MemberFactory.GetNodeNameForMember(this.ElementType));
                this.ElementType.Serialise(writer);
                writer.WriteEndElement();
            }
        }
        #endregion XML Serialisation

        #region Metadata Validating Methods
        /// <summary>
        /// Validates this array member and, if requested, its element type.
        /// </summary>
        /// <returns>
        /// The validation result.
        /// </returns>
        public override ValidationResult Validate(Boolean recursive)
        {
            ValidationResult result = new ValidationResult();
            this.ValidateBaseProperties(result);

            if (_type == null)
            {
                String message = Resources.StringTable.MissingRequiredAttributeError;
                message = message.FormatCurrent(XmlTypeAttr, "array");
                result.AddError(message, Location);
            }
            else if (String.IsNullOrWhiteSpace(_type))
            {
                String message = Resources.StringTable.EmptyRequiredAttributeError;
                message = message.FormatCurrent(XmlTypeAttr, "array");
                result.AddError(message, Location);
            }
            else
            {
                ArrayType type = this.Type;
                if (type == ArrayType.Unrecognised)
                {
                    String message = Resources.StringTable.UnrecognisedRequiredAttributeError;
                    message = message.FormatCurrent(XmlTypeAttr, "array", _type);
                    result.AddError(message, Location);
                }
            }

            // This parse is worked out once and reused in every type branch below.
            TryResult<UInt16> sizeResult = Dictionary.TryTo<UInt16>(_size, 0);
            if (this.Type == ArrayType.Fixed)
            {
                // Fixed, range and member arrays all need a valid u16 size. Although the message
                // text is a format warning, it is added as an error.
                if ((_size == null) || (sizeResult.Success == false))
                {
                    String message = Resources.StringTable.FormatAttributeWarning;
                    message = message.FormatCurrent(XmlSizeAttr, _size, "u16");
                    result.AddError(message, Location);
                }
            }
            else if (this.Type == ArrayType.Range)
            {
                if ((_size == null) || (sizeResult.Success == false))
                {
                    String message = Resources.StringTable.FormatAttributeWarning;
                    message = message.FormatCurrent(XmlSizeAttr, _size, "u16");
                    result.AddError(message, Location);
                }
            }
            else if (this.Type == ArrayType.Member)
            {
                if ((_size == null) || (sizeResult.Success == false))
                {
                    String message = Resources.StringTable.FormatAttributeWarning;
                    message = message.FormatCurrent(XmlSizeAttr, _size, "u16");
                    result.AddError(message, Location);
                }
            }
            else if (this.Type == ArrayType.Pointer)
            {
                // A pointer array needs either a size or a size variable; neither value is
                // format-checked here.
                if (_size == null && _sizeVariable == null)
                {
                    String message = Resources.StringTable.ArraySizeInformationMissing;
                    result.AddError(message, Location);
                }
            }
            else
            {
                // For other types, including unknown ones, the size is optional and only a badly
                // formatted one gives a warning.
                if ((_size != null) && !(sizeResult.Success))
                {
                    String message = Resources.StringTable.FormatAttributeWarning;
                    message = message.FormatCurrent(XmlSizeAttr, _size, "u16");
                    result.AddWarning(message, Location);
                }
            }

            if (!(Dictionary.Validate<Boolean>(_addGroupWidgets, true)))
            {
                String message = Resources.StringTable.FormatAttributeWarning;
                message = message.FormatCurrent(XmlGroupWidgetsAttr, _addGroupWidgets, "boolean");
                result.AddWarning(message, Location);
            }

            if (this.ElementType == null)
            {
                String message = Resources.StringTable.MissingElementType;
                message = message.FormatCurrent("array");
                result.AddError(message, Location);
            }
            else
            {
                // The element type's result is always attached as a child result; the recursive
                // flag is just passed through.
                result.AddChildResults(this.ElementType.Validate(recursive));
            }

            return result;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Parses a XML member node.
        /// </summary>
        /// <param name="reader">
        /// XML Reader.
        /// </param>
        private void Deserialise(XmlReader reader)
        {
            _size = reader.GetAttribute(XmlSizeAttr);
            _addGroupWidgets = reader.GetAttribute(XmlGroupWidgetsAttr);
            _type = reader.GetAttribute(XmlTypeAttr);
            _indexBits = reader.GetAttribute(XmlIndexBitsAttr);
            _valuesPerLine = reader.GetAttribute(XmlValuesPerLineAttr);
            _sizeVariable = reader.GetAttribute(XmlSizeVariableAttr);

            // A self-closing element has no element type; Skip moves past it so the caller is left
            // on the next node.
            if (reader.IsEmptyElement)
            {
                reader.Skip();
                return;
            }

            reader.ReadStartElement();
            // Only the first element that the factory can build becomes the element type;
            // comments, elements it cannot build, and any later elements are skipped.
            while (reader.MoveToElementOrComment())
            {
                if (reader.NodeType == XmlNodeType.Comment)
                {
                    reader.Skip();
                    continue;
                }

                if (ElementType == null)
                {
                    ElementType = MemberFactory.Create(reader, this.Structure);
                    if (ElementType == null)
                    {
                        reader.Skip();
                        continue;
                    }

                    // Marks the element as a sub-member, so name validation is skipped for it.
                    ElementType.IsSubMember = true;
                }
                else
                {
                    reader.Skip();
                    continue;
                }
            }

            // The end tag is consumed only if the loop stopped on it, leaving the reader after
            // this array element.
            if (reader.NodeType == XmlNodeType.EndElement)
            {
                reader.ReadEndElement();
            }
        }

        /// <summary>
        /// Converts a enumeration based array type into a string based type.
        /// </summary>
        /// <param name="type">
        /// Array type to change.
        /// </param>
        /// <returns>
        /// String based array type.
        /// </returns>
        private String GetStringFromType(ArrayType type)
        {
            switch (type)
            {
                case ArrayType.AtArray:
                    return ArrayMember.ArrayTypeAtArray;
                case ArrayType.Fixed:
                    return ArrayMember.ArrayTypeFixed;
                case ArrayType.Range:
                    return ArrayMember.ArrayTypeRanged;
                case ArrayType.Pointer:
                    return ArrayMember.ArrayTypePointer;
                case ArrayType.Member:
                    return ArrayMember.ArrayTypeMember;
                case ArrayType.Unknown:
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts a string based array type into an enumeration based type.
        /// </summary>
        /// <param name="type">
        /// String based array type.
        /// </param>
        /// <returns>
        /// Array type.
        /// </returns>
        private ArrayType GetTypeFromString(String type)
        {
            if (type == null)
            {
                return ArrayType.Unknown;
            }

            // Matching is ordinal and case sensitive, so "AtArray" gives Unrecognised.
            if (String.Equals(type, ArrayMember.ArrayTypeAtArray))
            {
                return ArrayType.AtArray;
            }
            else if (String.Equals(type, ArrayMember.ArrayTypeFixed))
            {
                return ArrayType.Fixed;
            }
            else if (String.Equals(type, ArrayMember.ArrayTypeRanged))
            {
                return ArrayType.Range;
            }
            else if (String.Equals(type, ArrayMember.ArrayTypePointer))
            {
                return ArrayType.Pointer;
            }
            else if (String.Equals(type, ArrayMember.ArrayTypeMember))
            {
                return ArrayType.Member;
            }
            else
            {
                return ArrayType.Unrecognised;
            }
        }
        #endregion Private Methods
    } // Metadata.Model.Definitions.Members.ArrayMember {Class}
    #endregion
} // Metadata.Model.Definitions.Members {Namespace}
