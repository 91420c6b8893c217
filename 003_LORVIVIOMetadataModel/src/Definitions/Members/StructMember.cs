using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "struct" member: an in-place instance of the structure named by "type".
    /// </summary>
    public class StructMember : AttributedMemberBase
    {
        #region Private Fields
        /// <summary>
        /// The attributes of this kind.
        /// </summary>
        private static readonly String[] Attributes = { XmlTypeAttr };
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="StructMember"/> class.
        /// </summary>
        public StructMember(StructMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="StructMember"/> class.
        /// </summary>
        public StructMember(XmlReader reader, IStructure structure)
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
            get { return "struct"; }
        }

        /// <summary>
        /// Gets the structure held, or null when "type" names none.
        /// </summary>
        public IStructure ReferencedStructure
        {
            get { return this.Dictionary.GetStructure(this.GetAttribute(XmlTypeAttr)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new StructTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new StructTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new StructMember(this, this.Structure);
        }

        /// <summary>
        /// Reports a missing or unknown structure.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateReference(result, XmlTypeAttr, this.ReferencedStructure, true);
        }
        #endregion
    } // StructMember
} // LORVIVIO.Metadata.Model.Definitions.Members
