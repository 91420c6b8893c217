using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "u8" member: an unsigned 8-bit integer.
    /// </summary>
    public class Unsigned8Member : RangedMemberBase<Byte>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Unsigned8Member"/> class.
        /// </summary>
        public Unsigned8Member(Unsigned8Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Unsigned8Member"/> class.
        /// </summary>
        public Unsigned8Member(XmlReader reader, IStructure structure)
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
            get { return "u8"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Unsigned8Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Unsigned8Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Unsigned8Member(this, this.Structure);
        }
        #endregion
    } // Unsigned8Member
} // LORVIVIO.Metadata.Model.Definitions.Members
