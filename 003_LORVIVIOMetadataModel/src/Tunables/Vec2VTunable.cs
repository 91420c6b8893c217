using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a two-component vector-register vector.
    /// </summary>
    public class Vec2VTunable : Vector2TunableBase<Vec2VMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public Vec2VTunable(Vec2VMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public Vec2VTunable(XmlReader reader, Vec2VMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion
    } // Vec2VTunable
} // LORVIVIO.Metadata.Model.Tunables
