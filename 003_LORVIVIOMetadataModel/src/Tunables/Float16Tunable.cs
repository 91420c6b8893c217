using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a half-precision float value.
    /// </summary>
    public class Float16Tunable : ValueTunable<Float16Member, Single>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Float16Tunable(Float16Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Float16Tunable(XmlReader reader, Float16Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Float16Tunable
} // LORVIVIO.Metadata.Model.Tunables
