using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "VecBoolV" member: four booleans X, Y, Z, W.
    /// </summary>
    public class BoolVectorMember : VectorMemberBase<Boolean>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="BoolVectorMember"/> class.
        /// </summary>
        public BoolVectorMember(BoolVectorMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="BoolVectorMember"/> class.
        /// </summary>
        public BoolVectorMember(XmlReader reader, IStructure structure)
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
            get { return "VecBoolV"; }
        }

        /// <summary>
        /// Gets the number of components, 4.
        /// </summary>
        public override int ComponentCount
        {
            get { return 4; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new BoolVectorTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new BoolVectorTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new BoolVectorMember(this, this.Structure);
        }
        #endregion
    } // BoolVectorMember
} // LORVIVIO.Metadata.Model.Definitions.Members
