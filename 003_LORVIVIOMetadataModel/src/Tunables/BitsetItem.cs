using System;
using System.ComponentModel;
using LORVIVIO.Editor.Model;

namespace LORVIVIO.Metadata.Model.Tunables
{
    /// <summary>
    /// One bit of a <see cref="BitsetTunable"/>; checking it sets the bit in the bitset's value.
    /// </summary>
    public class BitsetItem : ModelBase
    {
        #region Private Fields
        private readonly Boolean _associatedWithEnumValue;

        private readonly String _name;

        private readonly BitsetTunable _owner;

        private readonly long _value;
        #endregion

        #region Constructors
        /// <summary>
        /// Initialises a new item for the specified bit of the specified bitset.
        /// </summary>
        public BitsetItem(BitsetTunable owner, String name, long value, Boolean associatedWithEnumValue)
            : base(owner)
        {
            _owner = owner;
            _name = name;
            _value = value;
            _associatedWithEnumValue = associatedWithEnumValue;
            owner.PropertyChanged += this.OnOwnerPropertyChanged;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the bit is named by a constant of the enumeration.
        /// </summary>
        public Boolean AssociatedWithEnumValue
        {
            get { return _associatedWithEnumValue; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the bit is set.
        /// </summary>
        public Boolean IsChecked
        {
            get { return (_owner.Value & this.Mask) != 0; }
            set { _owner.Value = value ? (_owner.Value | this.Mask) : (_owner.Value & ~this.Mask); }
        }

        /// <summary>
        /// Gets the name of the bit.
        /// </summary>
        public String Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Gets the index of the bit.
        /// </summary>
        public long Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets the bit as a mask of the bitset's value.
        /// </summary>
        private UInt64 Mask
        {
            get { return 1UL << (int)_value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes a copy of the item.
        /// </summary>
        public override Object DeepClone()
        {
            return new BitsetItem(_owner, _name, _value, _associatedWithEnumValue);
        }

        /// <summary>
        /// Raises IsChecked whenever the bitset's value changes.
        /// </summary>
        private void OnOwnerPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                this.NotifyPropertyChanged("IsChecked");
            }
        }
        #endregion
    } // BitsetItem
} // LORVIVIO.Metadata.Model.Tunables
