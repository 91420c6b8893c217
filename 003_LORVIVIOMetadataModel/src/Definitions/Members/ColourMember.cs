using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Color32" member: a packed 0xAARRGGBB colour.
    /// </summary>
    public class ColourMember : ValueMemberBase<UInt32>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="ColourMember"/> class.
        /// </summary>
        public ColourMember(ColourMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="ColourMember"/> class.
        /// </summary>
        public ColourMember(XmlReader reader, IStructure structure)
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
            get { return "Color32"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new ColourTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new ColourTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new ColourMember(this, this.Structure);
        }
        #endregion
    } // ColourMember
} // LORVIVIO.Metadata.Model.Definitions.Members
