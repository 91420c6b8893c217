using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "size_t" member: an unsigned size.
    /// </summary>
    public class SizeTMember : RangedMemberBase<UInt64>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="SizeTMember"/> class.
        /// </summary>
        public SizeTMember(SizeTMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="SizeTMember"/> class.
        /// </summary>
        public SizeTMember(XmlReader reader, IStructure structure)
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
            get { return "size_t"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new SizeTTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new SizeTTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new SizeTMember(this, this.Structure);
        }
        #endregion
    } // SizeTMember
} // LORVIVIO.Metadata.Model.Definitions.Members
