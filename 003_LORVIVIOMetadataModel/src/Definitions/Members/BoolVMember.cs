using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "BoolV" member: a vectorised boolean.
    /// </summary>
    public class BoolVMember : ValueMemberBase<Boolean>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="BoolVMember"/> class.
        /// </summary>
        public BoolVMember(BoolVMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="BoolVMember"/> class.
        /// </summary>
        public BoolVMember(XmlReader reader, IStructure structure)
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
            get { return "BoolV"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new BoolVTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new BoolVTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new BoolVMember(this, this.Structure);
        }
        #endregion
    } // BoolVMember
} // LORVIVIO.Metadata.Model.Definitions.Members
