using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding an unsigned 8-bit value.
    /// </summary>
    public class Unsigned8Tunable : ValueTunable<Unsigned8Member, Byte>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Unsigned8Tunable(Unsigned8Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Unsigned8Tunable(XmlReader reader, Unsigned8Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Unsigned8Tunable
} // LORVIVIO.Metadata.Model.Tunables
