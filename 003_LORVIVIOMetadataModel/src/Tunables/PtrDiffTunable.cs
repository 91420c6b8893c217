using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a pointer difference value.
    /// </summary>
    public class PtrDiffTunable : ValueTunable<PtrDiffMember, Int64>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public PtrDiffTunable(PtrDiffMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public PtrDiffTunable(XmlReader reader, PtrDiffMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // PtrDiffTunable
} // LORVIVIO.Metadata.Model.Tunables
