using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Vector3" member: a three component float vector, which may represent a colour.
    /// </summary>
    public class Vector3Member : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Vector3Member"/> class.
        /// </summary>
        public Vector3Member(Vector3Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Vector3Member"/> class.
        /// </summary>
        public Vector3Member(XmlReader reader, IStructure structure)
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
            get { return "Vector3"; }
        }

        /// <summary>
        /// Gets the number of components, 3.
        /// </summary>
        public override int ComponentCount
        {
            get { return 3; }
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
            return new Vector3Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Vector3Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Vector3Member(this, this.Structure);
        }
        #endregion
    } // Vector3Member
} // LORVIVIO.Metadata.Model.Definitions.Members
