using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "enum" member: a constant of the enumeration named by "type"; "init" names the initial constant.
    /// </summary>
    public class EnumMember : AttributedMemberBase
    {
        #region Private Fields
        /// <summary>
        /// The attributes of this kind.
        /// </summary>
        private static readonly String[] Attributes = { XmlTypeAttr, XmlInitAttr };
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="EnumMember"/> class.
        /// </summary>
        public EnumMember(EnumMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="EnumMember"/> class.
        /// </summary>
        public EnumMember(XmlReader reader, IStructure structure)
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
            get { return "enum"; }
        }

        /// <summary>
        /// Gets the name of the initial constant: "init", else the enumeration's first constant, else empty.
        /// </summary>
        public String InitialValue
        {
            get
            {
                String init = this.GetAttribute(XmlInitAttr);
                IEnumeration source = this.Source;
                if (init == null && source != null && source.EnumConstants.Count > 0)
                {
                    init = source[0].Name;
                }

                return init ?? String.Empty;
            }
        }

        /// <summary>
        /// Gets the enumeration the value comes from, or null when "type" names none.
        /// </summary>
        public IEnumeration Source
        {
            get { return this.Dictionary.GetEnumeration(this.GetAttribute(XmlTypeAttr)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new EnumTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new EnumTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new EnumMember(this, this.Structure);
        }

        /// <summary>
        /// Reports a missing or unknown enumeration.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateReference(result, XmlTypeAttr, this.Source, true);
        }
        #endregion
    } // EnumMember
} // LORVIVIO.Metadata.Model.Definitions.Members
