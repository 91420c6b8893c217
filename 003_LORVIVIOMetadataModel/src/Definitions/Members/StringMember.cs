using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "string" member: a text value whose initial text is the "init" attribute.
    /// </summary>
    public class StringMember : AttributedMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="StringMember"/> class.
        /// </summary>
        public StringMember(StringMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="StringMember"/> class.
        /// </summary>
        public StringMember(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the type name of this member.
        /// </summary>
        public override String TypeName
        {
            get { return "string"; }
        }

        /// <summary>
        /// Gets the initial text; empty when "init" is missing.
        /// </summary>
        public String InitialValue
        {
            get { return this.GetAttribute(XmlInitAttr) ?? String.Empty; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new StringTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new StringTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new StringMember(this, this.Structure);
        }
        #endregion
    } // StringMember
} // LORVIVIO.Metadata.Model.Definitions.Members
