using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding an unsigned 64-bit value.
    /// </summary>
    public class Unsigned64Tunable : ValueTunable<Unsigned64Member, UInt64>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Unsigned64Tunable(Unsigned64Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Unsigned64Tunable(XmlReader reader, Unsigned64Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Unsigned64Tunable
} // LORVIVIO.Metadata.Model.Tunables
