using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "double" member: a double precision value.
    /// </summary>
    public class DoubleMember : RangedMemberBase<Double>
    {
        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="DoubleMember"/> class.
        /// </summary>
        public DoubleMember(DoubleMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="DoubleMember"/> class.
        /// </summary>
        public DoubleMember(XmlReader reader, IStructure structure)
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
            get { return "double"; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new DoubleTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new DoubleTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new DoubleMember(this, this.Structure);
        }
        #endregion
    } // DoubleMember
} // LORVIVIO.Metadata.Model.Definitions.Members
