using System;
using System.Globalization;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a packed 0xAARRGGBB colour, stored as hexadecimal element text.
    /// </summary>
    public class ColourTunable : ValueTunableBase<ColourMember, Int32>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public ColourTunable(ColourMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public ColourTunable(XmlReader reader, ColourMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member's initial value.
        /// </summary>
        protected override Int32 DefaultValue
        {
            get { return unchecked((Int32)this.TypedMember.InitialValue); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Writes the colour as "0x" and eight hexadecimal digits.
        /// </summary>
        protected override String FormatValue(Int32 value)
        {
            return "0x" + value.ToString("X8", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the colour as an unsigned 32-bit number.
        /// </summary>
        protected override Boolean TryParse(String text, out Int32 value)
        {
            TryResult<UInt32> result = this.Member.Dictionary.TryTo<UInt32>(text, 0);
            value = unchecked((Int32)result.Value);
            return result.Success;
        }
        #endregion
    } // ColourTunable
} // LORVIVIO.Metadata.Model.Tunables
