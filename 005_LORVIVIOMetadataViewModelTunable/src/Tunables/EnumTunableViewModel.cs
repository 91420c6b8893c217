/*
 * Presents an enum tunable as a selectable list of the names in its member's source enumeration,
 * alongside a Value property holding the selected name as text. Items is built once: each constant
 * becomes a private EnumItemViewModel, and the first one whose name matches the current value
 * starts selected. The sort of the list's default view is handed to the UI dispatcher. Each item
 * looks up its index and numeric value through the parent's enumeration by name, and those sort
 * descriptions read them.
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
    public class EnumTunableViewModel : TunableViewModelBase<EnumTunable>
    {
        #region Fields
        private List<Object> _items;
        #endregion

        #region Constructor(s)
        public EnumTunableViewModel(EnumTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public List<Object> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new List<Object>();
                    IEnumeration enumeration = Model.EnumMember.Source;
                    // With no source enumeration the list stays empty, though the sort setup below
                    // still runs using list order.
                    if (enumeration != null)
                    {
                        bool alreadySelected = false;
                        foreach (IEnumConstant item in enumeration.EnumConstants)
                        {
                            bool isSelected = false;
                            // String.Equals compares names case-sensitively and ordinally; only
                            // the first match is marked, so a repeated name later in the list
                            // starts unselected.
                            if (!alreadySelected && String.Equals(item.Name, Model.Value))
                            {
                                alreadySelected = true;
                                isSelected = true;
                            }
                            _items.Add(new EnumItemViewModel(item.Name, isSelected, this));
                        }
                    }
                    DispatcherHelper.CheckBeginInvokeOnUI(() =>
                    {
                        ListSortDirection ascending = ListSortDirection.Ascending;
                        // Uses the default view of this list instance, which bindings to Items
                        // share.
                        ICollectionView viewSource = CollectionViewSource.GetDefaultView(_items);
                        EnumerationSortMethod sortMethod = EnumerationSortMethod.ByListOrder;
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
                        // Name is added last as a tie-breaker, so two constants with the same
                        // numeric value sort by name.
                        viewSource.SortDescriptions.Add(new SortDescription("Name", ascending));
                    });
                }
                return _items;
            }
        }

        public String Value
        {
            get { return Model.Value; }
            // Sets the selected name on the model; the items' IsSelected flags are not updated
            // here.
            set { Model.Value = value; }
        }
        #endregion
        
        private class EnumItemViewModel : NotifyPropertyChangedBase
        {
            private bool _isSelected;

            private String _name;

            private EnumTunableViewModel _parent;

            /// <summary>
            /// Holds only a name and a selection flag; index and numeric value are looked up from
            /// the parent's enumeration on each read.
            /// </summary>
            public EnumItemViewModel(String name, bool isSelected, EnumTunableViewModel parent)
            {
                _name = name;
                _isSelected = isSelected;
                _parent = parent;
            }

            public int Index
            {
                get
                {
                    IEnumeration enumeration = _parent.Model.EnumMember.Source;
                    if (enumeration != null)
                    {
                        // Returns -1 when the parent's member has no source enumeration.
                        return enumeration.GetIndexOf(_name);
                    }
                    return -1;
                }
            }

            public bool IsSelected
            {
                get { return _isSelected; }
                // Changes only this item's flag and raises its notification; the tunable's Value
                // is not written.
                set { SetProperty(ref _isSelected, value); }
            }

            public String Name
            {
                get { return _name; }
            }

            public long Value
            {
                get
                {
                    // Gives -1 when there is no source enumeration or no constant with this name.
                    IEnumeration enumeration = _parent.Model.EnumMember.Source;
                    if (enumeration != null)
                    {
                        IEnumConstant constant = enumeration[_name];
                        if (constant != null)
                        {
                            return constant.Value;
                        }
                    }
                    return -1;
                }
            }
        } // LORVIVIO.Metadata.ViewModel.Tunables.EnumTunableViewModel.EnumItemViewModel {CLASS}
    } // LORVIVIO.Metadata.ViewModel.Tunables.EnumTunableViewModel {CLASS}
} // LORVIVIO.Metadata.ViewModel.Tunables {NAMESPACE}
