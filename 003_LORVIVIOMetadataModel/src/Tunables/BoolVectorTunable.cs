using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a vector of four bools.
    /// </summary>
    public class BoolVectorTunable : VectorTunableBase<BoolVectorMember, Boolean>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public BoolVectorTunable(BoolVectorMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public BoolVectorTunable(XmlReader reader, BoolVectorMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the W component.
        /// </summary>
        public Boolean W { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the X component.
        /// </summary>
        public Boolean X { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the Y component.
        /// </summary>
        public Boolean Y { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the Z component.
        /// </summary>
        public Boolean Z { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // BoolVectorTunable
} // LORVIVIO.Metadata.Model.Tunables
