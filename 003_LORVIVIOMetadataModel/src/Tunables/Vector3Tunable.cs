using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a three-component vector.
    /// </summary>
    public class Vector3Tunable : Vector3TunableBase<Vector3Member>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Vector3Tunable(Vector3Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Vector3Tunable(XmlReader reader, Vector3Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public Vector3Member Vector3Member
        {
            get { return this.TypedMember; }
        }
        #endregion
    } // Vector3Tunable
} // LORVIVIO.Metadata.Model.Tunables
