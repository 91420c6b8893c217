using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the 3x3 matrix tunables (rows X, Y, Z; columns X, Y, Z).
    /// </summary>
    public abstract class Matrix33TunableBase<TMember> : VectorTunableBase<TMember, Single>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Matrix33TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Matrix33TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the XX component.
        /// </summary>
        public Single XX { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the XY component.
        /// </summary>
        public Single XY { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the XZ component.
        /// </summary>
        public Single XZ { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the YX component.
        /// </summary>
        public Single YX { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the YY component.
        /// </summary>
        public Single YY { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the YZ component.
        /// </summary>
        public Single YZ { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the ZX component.
        /// </summary>
        public Single ZX { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the ZY component.
        /// </summary>
        public Single ZY { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the ZZ component.
        /// </summary>
        public Single ZZ { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Matrix33TunableBase{TMember}

    /// <summary>
    /// Base of the 3x4 matrix tunables, adding column W.
    /// </summary>
    public abstract class Matrix34TunableBase<TMember> : Matrix33TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Matrix34TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Matrix34TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the XW component.
        /// </summary>
        public Single XW { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the YW component.
        /// </summary>
        public Single YW { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the ZW component.
        /// </summary>
        public Single ZW { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Matrix34TunableBase{TMember}

    /// <summary>
    /// Base of the 4x4 matrix tunables, adding row W.
    /// </summary>
    public abstract class Matrix44TunableBase<TMember> : Matrix34TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Matrix44TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Matrix44TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the WX component.
        /// </summary>
        public Single WX { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the WY component.
        /// </summary>
        public Single WY { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the WZ component.
        /// </summary>
        public Single WZ { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the WW component.
        /// </summary>
        public Single WW { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Matrix44TunableBase{TMember}
} // LORVIVIO.Metadata.Model.Tunables
