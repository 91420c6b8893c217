using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding an unsigned 16-bit value.
    /// </summary>
    public class Unsigned16Tunable : ValueTunable<Unsigned16Member, UInt16>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Unsigned16Tunable(Unsigned16Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Unsigned16Tunable(XmlReader reader, Unsigned16Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Unsigned16Tunable
} // LORVIVIO.Metadata.Model.Tunables
