using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "Matrix34" member: a 3x4 float matrix.
    /// </summary>
    public class Matrix34Member : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="Matrix34Member"/> class.
        /// </summary>
        public Matrix34Member(Matrix34Member other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="Matrix34Member"/> class.
        /// </summary>
        public Matrix34Member(XmlReader reader, IStructure structure)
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
            get { return "Matrix34"; }
        }

        /// <summary>
        /// Gets the number of components, 12.
        /// </summary>
        public override int ComponentCount
        {
            get { return 12; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new Matrix34Tunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new Matrix34Tunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new Matrix34Member(this, this.Structure);
        }
        #endregion
    } // Matrix34Member
} // LORVIVIO.Metadata.Model.Definitions.Members
