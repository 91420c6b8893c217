using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "u32" member: an unsigned 32-bit integer, which may represent a packed colour.
    /// </summary>
    public class Unsigned32Member : RangedMemberBase<UInt32>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Unsigned32Member"/> class.
        /// </summary>
        public Unsigned32Member(Unsigned32Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Unsigned32Member"/> class.
        /// </summary>
        public Unsigned32Member(XmlReader reader, IStructure structure)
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
            get { return "u32"; }
        }

        /// <summary>
        /// Gets the attributes this kind reads.
        /// </summary>
        protected override String[] AttributeNames
        {
            get { return ColourAttributes; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Unsigned32Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Unsigned32Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Unsigned32Member(this, this.Structure);
        }
        #endregion
    } // Unsigned32Member
} // LORVIVIO.Metadata.Model.Definitions.Members
