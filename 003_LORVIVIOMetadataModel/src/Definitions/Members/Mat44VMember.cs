using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Mat44V" member: a 4x4 vectorised float matrix.
    /// </summary>
    public class Mat44VMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Mat44VMember"/> class.
        /// </summary>
        public Mat44VMember(Mat44VMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Mat44VMember"/> class.
        /// </summary>
        public Mat44VMember(XmlReader reader, IStructure structure)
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
            get { return "Mat44V"; }
        }

        /// <summary>
        /// Gets the number of components, 16.
        /// </summary>
        public override int ComponentCount
        {
            get { return 16; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Mat44VTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Mat44VTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Mat44VMember(this, this.Structure);
        }
        #endregion
    } // Mat44VMember
} // LORVIVIO.Metadata.Model.Definitions.Members
