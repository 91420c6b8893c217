using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding an embedded structure: one child element for each member of the referenced structure.
    /// </summary>
    public class StructTunable : ContainerTunableBase<StructMember>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new structure whose members hold their initial values.
        /// </summary>
        public StructTunable(StructMember member, ITunableParent parent)
            : base(member, parent)
        {
            this.Fill(TunableXml.CreateTunables(member.ReferencedStructure, this));
        }

        /// <summary>
        /// Initialises a new structure from the element the reader is on.
        /// </summary>
        public StructTunable(XmlReader reader, StructMember member, ITunableParent parent, ILog log)
            : base(member, parent)
        {
            this.Fill(TunableXml.ReadTunables(member.ReferencedStructure, reader, this, log));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public StructMember StructMember
        {
            get { return this.TypedMember; }
        }
        #endregion
    } // StructTunable
} // LORVIVIO.Metadata.Model.Tunables
