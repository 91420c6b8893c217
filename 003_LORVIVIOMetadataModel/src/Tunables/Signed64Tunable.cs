using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a signed 64-bit value.
    /// </summary>
    public class Signed64Tunable : ValueTunable<Signed64Member, Int64>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Signed64Tunable(Signed64Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Signed64Tunable(XmlReader reader, Signed64Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Signed64Tunable
} // LORVIVIO.Metadata.Model.Tunables
