using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding the name of a constant of the member's enumeration, stored as the element text.
    /// </summary>
    public class EnumTunable : ValueTunableBase<EnumMember, String>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public EnumTunable(EnumMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public EnumTunable(XmlReader reader, EnumMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public EnumMember EnumMember
        {
            get { return this.TypedMember; }
        }

        /// <summary>
        /// Gets the member's initial value.
        /// </summary>
        protected override String DefaultValue
        {
            get { return this.TypedMember.InitialValue; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Accepts the name of a constant of the enumeration (any name when the enumeration is not defined).
        /// </summary>
        protected override Boolean TryParse(String text, out String value)
        {
            IEnumeration source = this.TypedMember.Source;
            value = text.Trim();
            return source == null || source[value] != null;
        }
        #endregion
    } // EnumTunable
} // LORVIVIO.Metadata.Model.Tunables
