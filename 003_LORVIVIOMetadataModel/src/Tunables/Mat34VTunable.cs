using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a 3x4 vector-register matrix.
    /// </summary>
    public class Mat34VTunable : Matrix34TunableBase<Mat34VMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Mat34VTunable(Mat34VMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Mat34VTunable(XmlReader reader, Mat34VMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Mat34VTunable
} // LORVIVIO.Metadata.Model.Tunables
