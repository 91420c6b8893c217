using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using LORVIVIO.Base.Logging;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// Tunable holding a set of bits (bit i is 1UL &lt;&lt; i), stored as the element text in decimal.
    /// </summary>
    public class BitsetTunable : ValueTunableBase<BitsetMember, UInt64>
    {
        #region Private Fields
        private ReadOnlyCollection<BitsetItem> _items;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new tunable holding the member's initial value.
        /// </summary>
        public BitsetTunable(BitsetMember member, ITunableParent parent)
            : base(member, parent)
        {
        }

        /// <summary>
        /// Initialises a new tunable from the element the reader is on.
        /// </summary>
        public BitsetTunable(XmlReader reader, BitsetMember member, ITunableParent parent, ILog log)
            : base(reader, member, parent, log)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the member this tunable is an instance of.
        /// </summary>
        public BitsetMember BitsetMember
        {
            get { return this.TypedMember; }
        }

        /// <summary>
        /// Gets one item per bit (up to 64), named by the constant whose value is the bit index, else by the index.
        /// </summary>
        public ReadOnlyCollection<BitsetItem> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = this.CreateItems().AsReadOnly();
                }

                return _items;
            }
        }

        /// <summary>
        /// Gets the member's initial value.
        /// </summary>
        protected override UInt64 DefaultValue
        {
            get { return this.TypedMember.InitialValue; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Creates the bit items.
        /// </summary>
        private List<BitsetItem> CreateItems()
        {
            IEnumeration values = this.TypedMember.Values;
            IEnumerable<IEnumConstant> constants = values != null ? values.EnumConstants : Enumerable.Empty<IEnumConstant>();
            int count = Math.Min(this.TypedMember.NumBits, 64);
            List<BitsetItem> items = new List<BitsetItem>();
            if (count <= 0)
            {
                foreach (IEnumConstant constant in constants.Where(c => c.Value >= 0 && c.Value < 64))
                {
                    items.Add(new BitsetItem(this, constant.Name, constant.Value, true));
                }

                return items;
            }

            for (int bit = 0; bit < count; bit++)
            {
                IEnumConstant constant = constants.FirstOrDefault(c => c.Value == bit);
                String name = constant != null ? constant.Name : bit.ToString(CultureInfo.InvariantCulture);
                items.Add(new BitsetItem(this, name, bit, constant != null));
            }

            return items;
        }
        #endregion
    } // BitsetTunable
} // LORVIVIO.Metadata.Model.Tunables
