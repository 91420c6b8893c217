using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Base of the two-component float vector tunables.
    /// </summary>
    public abstract class Vector2TunableBase<TMember> : VectorTunableBase<TMember, Single>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Vector2TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Vector2TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the X component.
        /// </summary>
        public Single X { get { return this.Get(); } set { this.Set(value); } }

        /// <summary>
        /// Gets or sets the Y component.
        /// </summary>
        public Single Y { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Vector2TunableBase{TMember}

    /// <summary>
    /// Base of the three-component float vector tunables.
    /// </summary>
    public abstract class Vector3TunableBase<TMember> : Vector2TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Vector3TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Vector3TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the Z component.
        /// </summary>
        public Single Z { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Vector3TunableBase{TMember}

    /// <summary>
    /// Base of the four-component float vector tunables.
    /// </summary>
    public abstract class Vector4TunableBase<TMember> : Vector3TunableBase<TMember>
        where TMember : FloatVectorMemberBase
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        protected Vector4TunableBase(TMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        protected Vector4TunableBase(XmlReader reader, TMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the W component.
        /// </summary>
        public Single W { get { return this.Get(); } set { this.Set(value); } }
        #endregion
    } // Vector4TunableBase{TMember}
} // LORVIVIO.Metadata.Model.Tunables
