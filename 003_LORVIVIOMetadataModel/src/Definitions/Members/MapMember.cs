using System;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "map" member: items of one element type (its child element) under keys of the type "key" names.
    /// </summary>
    public class MapMember : AttributedMemberBase
    {
        #region Private Fields
        /// <summary>
        /// The attributes of this kind.
        /// </summary>
        private static readonly String[] Attributes = { XmlTypeAttr, XmlKeyAttr, XmlEnumKeyAttr };

        /// <summary>
        /// Name of the attribute naming the key enumeration.
        /// </summary>
        private const String XmlEnumKeyAttr = "enumKey";

        /// <summary>
        /// Name of the attribute holding the key type.
        /// </summary>
        private const String XmlKeyAttr = "key";

        /// <summary>
        /// The key type words by key type, in .psc form.
        /// </summary>
        private static readonly String[] KeyWords =
            { null, null, "enum", "s8", "s16", "s32", "u8", "u16", "u32", "atHashString", "atHashValue" };

        /// <summary>
        /// The member specifying the element type.
        /// </summary>
        private IMember _elementType;
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="MapMember"/> class.
        /// </summary>
        public MapMember(MapMember other, IStructure structure)
            : base(other, structure)
        {
            _elementType = other._elementType == null ? null : other._elementType.Clone();
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="MapMember"/> class.
        /// </summary>
        public MapMember(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the attributes this kind reads.
        /// </summary>
        protected override String[] AttributeNames
        {
            get { return Attributes; }
        }

        /// <summary>
        /// Gets the type name of this member.
        /// </summary>
        public override String TypeName
        {
            get { return "map"; }
        }

        /// <summary>
        /// Gets the member specifying the element type.
        /// </summary>
        public IMember ElementType
        {
            get { return _elementType; }
        }

        /// <summary>
        /// Gets the key enumeration, or null when "enumKey" names none.
        /// </summary>
        public IEnumeration EnumKey
        {
            get { return this.Dictionary.GetEnumeration(this.GetAttribute(XmlEnumKeyAttr)); }
        }

        /// <summary>
        /// Gets the key type.
        /// </summary>
        public KeyType Key
        {
            get
            {
                String key = this.GetAttribute(XmlKeyAttr);
                if (key == null)
                {
                    return KeyType.Unknown;
                }

                int index = Array.IndexOf(KeyWords, key);
                return index < 0 ? KeyType.Unrecognised : (KeyType)index;
            }
        }

        /// <summary>
        /// Gets the map type.
        /// </summary>
        public MapType Type
        {
            get
            {
                switch (this.GetAttribute(XmlTypeAttr))
                {
                    case null:
                    case "atMap":
                        return MapType.Defined;
                    case "atBinaryMap":
                        return MapType.Binary;
                    default:
                        return MapType.Unrecognised;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new MapTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new MapTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new MapMember(this, this.Structure);
        }

        /// <summary>
        /// Reads the element type.
        /// </summary>
        protected override void DeserialiseContent(XmlReader reader)
        {
            _elementType = this.ReadElementType(reader);
        }

        /// <summary>
        /// Writes the element type as the single child element.
        /// </summary>
        protected override void SerialiseContent(XmlWriter writer)
        {
            if (_elementType != null)
            {
                writer.WriteStartElement(MemberFactory.GetNodeNameForMember(_elementType));
                _elementType.Serialise(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reports a missing or unknown key or map type, enum key enumeration or element type.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            KeyType key = this.Key;
            this.ValidateReference(result, XmlKeyAttr, key == KeyType.Unrecognised ? null : (Object)key, true);
            MapType type = this.Type;
            this.ValidateReference(result, XmlTypeAttr, type == MapType.Unrecognised ? null : (Object)type, false);
            if (key == KeyType.Enum)
            {
                this.ValidateReference(result, XmlEnumKeyAttr, this.EnumKey, true);
            }

            if (_elementType == null)
            {
                String message = Resources.StringTable.MissingElementType;
                result.AddError(message.FormatCurrent(this.TypeName), this.Location);
            }
            else
            {
                result.AddChildResults(_elementType.Validate(recursive));
            }
        }
        #endregion
    } // MapMember
} // LORVIVIO.Metadata.Model.Definitions.Members
