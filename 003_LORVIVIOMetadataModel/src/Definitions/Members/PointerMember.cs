using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "pointer" member: a pointer to the structure named by "type".
    /// </summary>
    public class PointerMember : AttributedMemberBase
    {
        #region Private Fields
        /// <summary>
        /// The attributes of this kind.
        /// </summary>
        private static readonly String[] Attributes = { XmlTypeAttr, XmlPolicyAttr, XmlCanBeDerivedTypeAttr };

        /// <summary>
        /// Name of the boolean attribute allowing a derived structure to be held.
        /// </summary>
        private const String XmlCanBeDerivedTypeAttr = "canBeDerivedType";

        /// <summary>
        /// Name of the attribute holding the policy, "owner" or "link".
        /// </summary>
        private const String XmlPolicyAttr = "policy";

        /// <summary>
        /// The policy of a pointer that owns its object.
        /// </summary>
        private const String PolicyOwner = "owner";

        /// <summary>
        /// The policy of a pointer that links to an object held elsewhere.
        /// </summary>
        private const String PolicyLink = "link";
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="PointerMember"/> class.
        /// </summary>
        public PointerMember(PointerMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="PointerMember"/> class.
        /// </summary>
        public PointerMember(XmlReader reader, IStructure structure)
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
            get { return "pointer"; }
        }

        /// <summary>
        /// Gets a value indicating whether the pointer may hold a derived structure; true when not given.
        /// </summary>
        public Boolean CanBeDerivedType
        {
            get { return this.GetValue(XmlCanBeDerivedTypeAttr, true); }
        }

        /// <summary>
        /// Gets a value indicating whether the pointer owns its object (policy "owner" or missing).
        /// </summary>
        public Boolean OwnsObject
        {
            get { return !String.Equals(this.GetAttribute(XmlPolicyAttr), PolicyLink); }
        }

        /// <summary>
        /// Gets the structure pointed to, or null when "type" names none.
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
            return new PointerTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new PointerTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new PointerMember(this, this.Structure);
        }

        /// <summary>
        /// Reports a missing or unknown structure or policy.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateReference(result, XmlTypeAttr, this.ReferencedStructure, true);
            String policy = this.GetAttribute(XmlPolicyAttr);
            Boolean known = policy == PolicyOwner || policy == PolicyLink;
            this.ValidateReference(result, XmlPolicyAttr, known ? policy : null, false);
            this.ValidateFormat<Boolean>(result, XmlCanBeDerivedTypeAttr, "boolean");
        }
        #endregion
    } // PointerMember
} // LORVIVIO.Metadata.Model.Definitions.Members
