using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "s64" member: a signed 64-bit integer.
    /// </summary>
    public class Signed64Member : RangedMemberBase<Int64>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Signed64Member"/> class.
        /// </summary>
        public Signed64Member(Signed64Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Signed64Member"/> class.
        /// </summary>
        public Signed64Member(XmlReader reader, IStructure structure)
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
            get { return "s64"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Signed64Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Signed64Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Signed64Member(this, this.Structure);
        }
        #endregion
    } // Signed64Member
} // LORVIVIO.Metadata.Model.Definitions.Members
