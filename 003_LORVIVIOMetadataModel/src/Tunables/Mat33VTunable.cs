using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a 3x3 vector-register matrix.
    /// </summary>
    public class Mat33VTunable : Matrix33TunableBase<Mat33VMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Mat33VTunable(Mat33VMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Mat33VTunable(XmlReader reader, Mat33VMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public Mat33VMember Mat33VMember
        {
            get { return this.TypedMember; }
        }
        #endregion
    } // Mat33VTunable
} // LORVIVIO.Metadata.Model.Tunables
