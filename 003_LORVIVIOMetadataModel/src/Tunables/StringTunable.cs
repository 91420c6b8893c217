using System;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a string, stored as the element text.
    /// </summary>
    public class StringTunable : ValueTunableBase<StringMember, String>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public StringTunable(StringMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public StringTunable(XmlReader reader, StringMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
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
        /// Takes the element text as it is.
        /// </summary>
        protected override Boolean TryParse(String text, out String value)
        {
            value = text;
            return true;
        }
        #endregion
    } // StringTunable
} // LORVIVIO.Metadata.Model.Tunables
