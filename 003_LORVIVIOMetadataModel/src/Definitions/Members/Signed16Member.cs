using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "s16" member: a signed 16-bit integer.
    /// </summary>
    public class Signed16Member : RangedMemberBase<Int16>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Signed16Member"/> class.
        /// </summary>
        public Signed16Member(Signed16Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Signed16Member"/> class.
        /// </summary>
        public Signed16Member(XmlReader reader, IStructure structure)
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
            get { return "s16"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Signed16Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Signed16Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Signed16Member(this, this.Structure);
        }
        #endregion
    } // Signed16Member
} // LORVIVIO.Metadata.Model.Definitions.Members
