using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a three-component vector-register vector.
    /// </summary>
    public class Vec3VTunable : Vector3TunableBase<Vec3VMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Vec3VTunable(Vec3VMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Vec3VTunable(XmlReader reader, Vec3VMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public Vec3VMember Vec3VMember
        {
            get { return this.TypedMember; }
        }
        #endregion
    } // Vec3VTunable
} // LORVIVIO.Metadata.Model.Tunables
