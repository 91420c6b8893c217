using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a 3x4 matrix.
    /// </summary>
    public class Matrix34Tunable : Matrix34TunableBase<Matrix34Member>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Matrix34Tunable(Matrix34Member member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Matrix34Tunable(XmlReader reader, Matrix34Member member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Matrix34Tunable
} // LORVIVIO.Metadata.Model.Tunables
