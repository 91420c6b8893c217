using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding an unsigned 32-bit value.
    /// </summary>
    public class Unsigned32Tunable : ValueTunable<Unsigned32Member, UInt32>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Unsigned32Tunable(Unsigned32Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Unsigned32Tunable(XmlReader reader, Unsigned32Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public Unsigned32Member Unsigned32Member
        {
            get { return this.TypedMember; }
        }
        #endregion
    } // Unsigned32Tunable
} // LORVIVIO.Metadata.Model.Tunables
