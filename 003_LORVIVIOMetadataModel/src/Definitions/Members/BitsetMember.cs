using System;
using System.Xml;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Base.Logging;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Model.Definitions.Members
{
    /// <summary>
    /// The "bitset" member: "numBits" bits named by the constants of the "values" enumeration (value = bit index).
    /// </summary>
    public class BitsetMember : AttributedMemberBase
    {
        #region Private Fields
        /// <summary>
        /// The attributes of this kind.
        /// </summary>
        private static readonly String[] Attributes = { XmlValuesAttr, XmlNumBitsAttr, XmlInitAttr };

        /// <summary>
        /// Name of the attribute holding the number of bits.
        /// </summary>
        private const String XmlNumBitsAttr = "numBits";

        /// <summary>
        /// Name of the attribute naming the enumeration of the bits.
        /// </summary>
        private const String XmlValuesAttr = "values";
        #endregion

        #region Constructors
        /// <summary>
        /// Copy constructor, defining a new instance of the <see cref="BitsetMember"/> class.
        /// </summary>
        public BitsetMember(BitsetMember other, IStructure structure)
            : base(other, structure)
        {
        }

        /// <summary>
        /// XML constructor, defining a new instance of the <see cref="BitsetMember"/> class.
        /// </summary>
        public BitsetMember(XmlReader reader, IStructure structure)
            : base(reader, structure)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the attributes this kind reads.
        /// </summary>
        protected override String[] AttributeNames
        {
            get { return Attributes; }
        }

        /// <summary>
        /// Gets the type name of this member.
        /// </summary>
        public override String TypeName
        {
            get { return "bitset"; }
        }

        /// <summary>
        /// Gets the initial bits: "init" as a number, or as '|'-separated constant names of Values; 0 when missing.
        /// </summary>
        public UInt64 InitialValue
        {
            get
            {
                String init = this.GetAttribute(XmlInitAttr);
                TryResult<UInt64> number = this.Dictionary.TryTo<UInt64>(init, 0);
                IEnumeration values = this.Values;
                if (number.Success || values == null)
                {
                    return number.Value;
                }

                UInt64 total = 0;
                foreach (String name in init.SafeSplit('|', true))
                {
                    IEnumConstant constant = values[name.Trim()];
                    if (constant != null)
                    {
                        total |= 1UL << (int)constant.Value;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Gets the number of bits; 0 or less (also when missing) means an indeterminate size.
        /// </summary>
        public int NumBits
        {
            get { return this.GetValue(XmlNumBitsAttr, 0); }
        }

        /// <summary>
        /// Gets the enumeration naming the bits, or null.
        /// </summary>
        public IEnumeration Values
        {
            get { return this.Dictionary.GetEnumeration(this.GetAttribute(XmlValuesAttr)); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates a new tunable for this member.
        /// </summary>
        public override ITunable CreateTunable(ITunableParent parent)
        {
            return new BitsetTunable(this, parent);
        }

        /// <summary>
        /// Creates a new tunable for this member from the specified xml reader.
        /// </summary>
        public override ITunable CreateTunable(XmlReader reader, ITunableParent parent, ILog log)
        {
            return new BitsetTunable(reader, this, parent, log);
        }

        /// <summary>
        /// Creates a copy of this member in the same structure.
        /// </summary>
        public override Object DeepClone()
        {
            return new BitsetMember(this, this.Structure);
        }

        /// <summary>
        /// Reports an unknown enumeration and a bit count that does not parse.
        /// </summary>
        protected override void ValidateAttributes(ValidationResult result, Boolean recursive)
        {
            this.ValidateReference(result, XmlValuesAttr, this.Values, false);
            this.ValidateFormat<Int32>(result, XmlNumBitsAttr, "int");
        }
        #endregion
    } // BitsetMember
} // LORVIVIO.Metadata.Model.Definitions.Members
