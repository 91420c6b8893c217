using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Vec4V" member: a four component vectorised float vector.
    /// </summary>
    public class Vec4VMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Vec4VMember"/> class.
        /// </summary>
        public Vec4VMember(Vec4VMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Vec4VMember"/> class.
        /// </summary>
        public Vec4VMember(XmlReader reader, IStructure structure)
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
            get { return "Vec4V"; }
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
            return new Vec4VTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Vec4VTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Vec4VMember(this, this.Structure);
        }
        #endregion
    } // Vec4VMember
} // LORVIVIO.Metadata.Model.Definitions.Members
