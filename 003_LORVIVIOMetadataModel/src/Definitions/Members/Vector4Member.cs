using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Vector4" member: a four component float vector.
    /// </summary>
    public class Vector4Member : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Vector4Member"/> class.
        /// </summary>
        public Vector4Member(Vector4Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Vector4Member"/> class.
        /// </summary>
        public Vector4Member(XmlReader reader, IStructure structure)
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
            get { return "Vector4"; }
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
            return new Vector4Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Vector4Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Vector4Member(this, this.Structure);
        }
        #endregion
    } // Vector4Member
} // LORVIVIO.Metadata.Model.Definitions.Members
