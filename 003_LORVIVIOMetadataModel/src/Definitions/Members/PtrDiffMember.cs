using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "ptrdiff_t" member: a signed pointer difference.
    /// </summary>
    public class PtrDiffMember : RangedMemberBase<Int64>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="PtrDiffMember"/> class.
        /// </summary>
        public PtrDiffMember(PtrDiffMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="PtrDiffMember"/> class.
        /// </summary>
        public PtrDiffMember(XmlReader reader, IStructure structure)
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
            get { return "ptrdiff_t"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new PtrDiffTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new PtrDiffTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new PtrDiffMember(this, this.Structure);
        }
        #endregion
    } // PtrDiffMember
} // LORVIVIO.Metadata.Model.Definitions.Members
