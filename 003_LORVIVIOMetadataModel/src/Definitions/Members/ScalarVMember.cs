using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "ScalarV" member: a vectorised scalar.
    /// </summary>
    public class ScalarVMember : RangedMemberBase<Single>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="ScalarVMember"/> class.
        /// </summary>
        public ScalarVMember(ScalarVMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="ScalarVMember"/> class.
        /// </summary>
        public ScalarVMember(XmlReader reader, IStructure structure)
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
            get { return "ScalarV"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new ScalarVTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new ScalarVTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new ScalarVMember(this, this.Structure);
        }
        #endregion
    } // ScalarVMember
} // LORVIVIO.Metadata.Model.Definitions.Members
