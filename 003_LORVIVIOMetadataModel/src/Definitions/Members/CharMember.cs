using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "char" member: a signed 8-bit character value.
    /// </summary>
    public class CharMember : RangedMemberBase<SByte>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="CharMember"/> class.
        /// </summary>
        public CharMember(CharMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="CharMember"/> class.
        /// </summary>
        public CharMember(XmlReader reader, IStructure structure)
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
            get { return "char"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new CharTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new CharTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new CharMember(this, this.Structure);
        }
        #endregion
    } // CharMember
} // LORVIVIO.Metadata.Model.Definitions.Members
