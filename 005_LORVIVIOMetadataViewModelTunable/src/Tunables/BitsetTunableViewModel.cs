/*
 * Presents a bitset tunable as a checkable list of named bits plus a summary line. Items wraps
 * each model bit in a private BitsetItemViewModel, built once, and schedules grouping and sorting
 * of the list's default collection view through the UI dispatcher. When any bit's model changes,
 * the item asks the parent to raise a change for DisplayText, which joins the checked names. Value
 * exposes the bitset's numeric value as text and writes back only text that parses as an unsigned
 * 64-bit number.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class BitsetTunableViewModel : TunableViewModelBase<BitsetTunable>
    {
        #region Fields
        private List<Object> _items;

        private String _value;
        #endregion

        #region Constructor(s)
        public BitsetTunableViewModel(BitsetTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties

        public String DisplayText
        {
            get
            {
                // Collects checked names in the underlying list order and joins them with a pipe,
                // so checked bits A and C give A | C, and no checked bits give an empty string.
                List<String> list = new List<String>();
                // Reads through Items, so the list is created if nothing has read it yet.
                foreach (BitsetItemViewModel item in this.Items)
                {
                    if (item.IsChecked)
                    {
                        list.Add(item.Name);
                    }
                }
                return String.Join(" | ", list);
            }
        }

        public bool HasIndeterminateSize
        {
            // True when the member's bit count is zero or negative.
            get { return Model.BitsetMember.NumBits <= 0; }
        }

        public List<Object> Items
        {
            get
            {
                Action orderAction = null;
                if (_items == null)
                {
                    _items = new List<Object>();
                    foreach (BitsetItem item in this.Model.Items)
                    {
                        _items.Add(new BitsetItemViewModel(this, item));
                    }

                    if (orderAction == null)
                    {
                        orderAction = () =>
                        {
                            ListSortDirection descending = ListSortDirection.Descending;
                            ListSortDirection ascending = ListSortDirection.Ascending;
                            // The settings apply to the default view of this list instance, which
                            // is what bindings to Items see: checked bits group and sort first,
                            // then bits tied to an enumeration value, then the enumeration's own
                            // sort method.
                            ICollectionView viewSource = CollectionViewSource.GetDefaultView(_items);

                            viewSource.GroupDescriptions.Add(
                                new PropertyGroupDescription("IsChecked"));
                            viewSource.SortDescriptions.Add(
                                new SortDescription("IsChecked", descending));
                            viewSource.SortDescriptions.Add(
                                new SortDescription("AssociatedWithEnumValue", descending));

                            IEnumeration enumeration = this.Model.BitsetMember.Values;
                            EnumerationSortMethod sortMethod = EnumerationSortMethod.ByListOrder;
                            // Without an enumeration the bits keep their list order.
                            if (enumeration != null)
                            {
                                sortMethod = enumeration.SortMethod;
                            }

                            switch (sortMethod)
                            {
                                case EnumerationSortMethod.Alphabetical:
                                    viewSource.SortDescriptions.Add(
                                        new SortDescription("Name", ascending));
                                    break;
                                case EnumerationSortMethod.ByNumericValue:
                                    viewSource.SortDescriptions.Add(
                                        new SortDescription("Value", ascending));
                                    break;
                                case EnumerationSortMethod.ByListOrder:
                                default:
                                    viewSource.SortDescriptions.Add(
                                        new SortDescription("Index", ascending));
                                    break;
                            }
                        };
                    }
                    // Hands the view setup to DispatcherHelper.CheckBeginInvokeOnUI; it is
                    // scheduled only once, when the list is first built.
                    DispatcherHelper.CheckBeginInvokeOnUI(orderAction);
                }
                return _items;
            }
        }

        public String Value
        {
            get { return Model.Value.ToString(); }
            set
            {
                _value = value;
                UInt64 val = 0;
                // Text that is not a valid unsigned 64-bit number, such as -1 or abc, leaves the
                // model unchanged, so the getter keeps returning the old value.
                if (UInt64.TryParse(value, out val))
                {
                    Model.Value = val;
                }
            }
        }
        #endregion

        #region Methods
        protected override void OnModelPropertyChanged(Object s, PropertyChangedEventArgs e)
        {
            base.OnModelPropertyChanged(s, e);
            if (e.PropertyName == "Value")
            {
                // Keeps the cached text in step with changes made to the model from elsewhere.
                _value = Model.Value.ToString();
            }
        }

        private void UpdateDisplayText()
        {
            this.NotifyPropertyChanged("DisplayText");
        }
        #endregion
        
        /// <summary>
        /// Wraps one bit for binding; Index, Name, Value, IsChecked and AssociatedWithEnumValue are
        /// the property names the parent's sort and group descriptions refer to.
        /// </summary>
        private class BitsetItemViewModel : ViewModelBase<BitsetItem>
        {
            #region Fields
            private BitsetTunableViewModel _parent;
            #endregion

            #region Constructor(s)
            public BitsetItemViewModel(BitsetTunableViewModel parent, BitsetItem model)
                : base(model)
            {
                _parent = parent;
            }
            #endregion

            #region Properties
            public bool AssociatedWithEnumValue
            {
                get { return Model.AssociatedWithEnumValue; }
            }

            public int Index
            {
                // Position of this bit in the parent model's item list, used as the sort key for
                // list order.
                get { return _parent.Model.Items.IndexOf(Model); }
            }

            public bool IsChecked
            {
                get { return Model.IsChecked; }
                set { Model.IsChecked = value; }
            }

            public String Name
            {
                get { return Model.Name; }
            }

            public long Value
            {
                get { return Model.Value; }
            }
            #endregion

            protected override void OnModelPropertyChanged(Object s, PropertyChangedEventArgs e)
            {
                base.OnModelPropertyChanged(s, e);
                // Any change to this bit's model, not only IsChecked, makes the parent raise
                // DisplayText.
                _parent.UpdateDisplayText();
            }
        } // LORVIVIO.Metadata.ViewModel.Tunables.BitsetTunableViewModel.BitsetItemViewModel {Class}
    } // LORVIVIO.Metadata.ViewModel.Tunables.BitsetTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
