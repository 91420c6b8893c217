using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Represents a collection of map tunable items that wrap the metadata tunable object
    /// and provide metadata specific members/methods specific to a collection of map tunables.
    /// </summary>
    public class MapTunableCollection : TunableCollection
    {
        #region Fields
        /// <summary>
        /// The private reference to the <see cref="MapTunableViewModel"/> that is the parent
        /// of this collection.
        /// </summary>
        private MapTunableViewModel _mapTunableViewModel;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="MapTunableCollection"/> class.
        /// </summary>
        /// <param name="source">
        /// The collection of map singles that will be converted into their view
        /// models.
        /// </param>
        /// <param name="mapTunableViewModel">
        /// The view model that represents the map tunable as a whole.
        /// </param>
        public MapTunableCollection(
            IEnumerable<ITunable> source, MapTunableViewModel mapTunableViewModel)
            : base(mapTunableViewModel)
        {
            _mapTunableViewModel = mapTunableViewModel;
            ResetSourceItems(source);
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Converts the specified data model item into a view model.
        /// </summary>
        /// <param name="tunable">
        /// The item that is under conversion.
        /// </param>
        /// <returns>
        /// The newly created view model.
        /// </returns>
        protected override ITunableViewModel ConvertItem(ITunable tunable)
        {
            // The base conversion does the type dispatch; this override only attaches a key view
            // model to the result.
            ITunableViewModel viewModel = base.ConvertItem(tunable);
            // A null view model, no owning map, or a map with no model leaves the item without a
            // key, so MapKey stays at its default.
            if (viewModel == null || _mapTunableViewModel == null)
            {
                return viewModel;
            }

            if (_mapTunableViewModel.Model == null)
            {
                return viewModel;
            }

            MapTunableViewModel mapViewModel = _mapTunableViewModel;
            // A tunable with no key entry in the map model is shown without a key editor.
            KeyLookupItem item = mapViewModel.Model.GetTunableKeyMappingModel(tunable);
            if (item == null)
            {
                return viewModel;
            }

            MapMember member = mapViewModel.Model.MapMember;
            MapKeyViewModel mapKey = null;
            // The key bounds follow the declared key width, for example Signed8 gives -128 to 127
            // and Unsigned8 gives 0 to 255. Unsigned32 fits because the bounds are held as long.
            switch (member.Key)
            {
                case KeyType.UnsignedInt16:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = UInt16.MaxValue,
                            Minimum = UInt16.MinValue
                        };
                    break;
                case KeyType.Signed16:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = Int16.MaxValue,
                            Minimum = Int16.MinValue
                        };
                    break;
                case KeyType.Signed8:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = SByte.MaxValue,
                            Minimum = SByte.MinValue
                        };
                    break;
                case KeyType.Signed32:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = Int32.MaxValue,
                            Minimum = Int32.MinValue
                        };
                    break;
                case KeyType.Unsigned8:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = Byte.MaxValue,
                            Minimum = Byte.MinValue
                        };
                    break;
                case KeyType.Unsigned32:
                    mapKey = new NumericalMapKey(mapViewModel, tunable, item)
                        {
                            Maximum = UInt32.MaxValue,
                            Minimum = UInt32.MinValue
                        };
                    break;
                case KeyType.Enum:
                    mapKey = new EnumMapKey(mapViewModel, tunable, item);
                    break;
                case KeyType.HashString:
                case KeyType.HashValue:
                    mapKey = new StringMapKey(mapViewModel, tunable, item);
                    break;
                // Key types with no case here get a null MapKey, which the validation loop in
                // MapTunableViewModel skips.
                default:
                    break;
            }

            // MapKey is only assigned once a key lookup item exists; the earlier returns leave it
            // untouched.
            viewModel.MapKey = mapKey;
            return viewModel;
        }
        #endregion Methods

        #region Classes
        /// <summary>
        /// Represents a view model of a numerical map key.
        /// </summary>
        private class NumericalMapKey : MapKeyViewModel
        {
            #region Fields
            /// <summary>
            /// The bounds are long so that every key range from s8 through u32 is held without
            /// overflow.
            /// </summary>
            private long _maximum;
            private long _minimum;
            #endregion Fields

            #region Constructors
            /// <summary>
            /// Initialises a new instance of the <see cref="NumericalMapKey"/> class.
            /// </summary>
            /// <param name="mapTunable">
            /// The parent view model that this item belongs too.
            /// </param>
            /// <param name="item">
            /// The current map item.
            /// </param>
            /// <param name="model">
            /// The model that represents the key value for a tunable.
            /// </param>
            public NumericalMapKey(
                MapTunableViewModel mapTunable, ITunable item, KeyLookupItem model)
                : base(mapTunable, item, model)
            {
                long value = 0;
                // A stored key that does not parse as a 64-bit integer, including null or empty
                // text, is reset to "0" so the numeric editor always has a value to show.
                if (!Int64.TryParse(Model.Value, out value))
                {
                    // The reset runs with validation suspended, so that building the key does not
                    // raise a validation error.
                    using (SuspendValidation())
                    {
                        Model.Value = "0";
                    }
                }
            }
            #endregion Constructors

            #region Properties
            /// <summary>
            /// Gets or sets a value indicating the maximum value for the key.
            /// </summary>
            public long Maximum
            {
                get { return this._maximum; }
                set { this.SetProperty(ref this._maximum, value, "Maximum"); }
            }

            /// <summary>
            /// Gets or sets a value indicating the minimum value for the key.
            /// </summary>
            public long Minimum
            {
                get { return this._minimum; }
                set { this.SetProperty(ref this._minimum, value, "Minimum"); }
            }

            /// <summary>
            /// Gets a object representing the value for the key as it is displayable in the
            /// ui.
            /// </summary>
            public long Value
            {
                get
                {
                    long value = 0;
                    // Unparsable text read through the getter is also rewritten to "0", but this
                    // path does not suspend validation.
                    if (!Int64.TryParse(Model.Value, out value))
                    {
                        Model.Value = "0";
                        value = 0;
                    }

                    return value;
                }
                // The value is stored as text in the invariant-free ToString form; a value outside
                // Minimum and Maximum is refused, which the key editor shows as a validation error.
                set
                {
                    if (value < _minimum || value > _maximum)
                    {
                        throw new ArgumentOutOfRangeException("value");
                    }

                    Model.Value = value.ToString();
                }
            }
            #endregion Properties
        } // MapTunableCollection.NumericalMapKey {Class}

        /// <summary>
        /// Represents a view model of a string based map key that is attached to an enum.
        /// </summary>
        private class EnumMapKey : MapKeyViewModel
        {
            #region Fields
            /// <summary>
            /// The collection of possible enum items that can be used as the value of this
            /// key.
            /// </summary>
            private List<Object> _items;
            #endregion Fields

            #region Constructors
            /// <summary>
            /// Initialises a new instance of the <see cref="EnumMapKey"/> class.
            /// </summary>
            /// <param name="mapTunable">
            /// The parent view model that this item belongs too.
            /// </param>
            /// <param name="mapItem">
            /// The current map item.
            /// </param>
            /// <param name="model">
            /// The model that represents the key value for a tunable.
            /// </param>
            public EnumMapKey(
                MapTunableViewModel mapTunable, ITunable mapItem, KeyLookupItem model)
                : base(mapTunable, mapItem, model)
            {
                this._items = new List<Object>();
                LORVIVIO.Metadata.Model.Definitions.IEnumeration enumDef =
                    mapTunable.Model.MapMember.EnumKey;
                // The key's current text is read through the map model's indexer for this item,
                // not through Model.Value.
                String value = mapTunable.Model[mapItem];
                bool alreadySelected = false;
                // With no enumeration definition the item list stays empty, so Value always
                // returns null.
                if (enumDef != null)
                {
                    foreach (LORVIVIO.Metadata.Model.Definitions.IEnumConstant constant in enumDef.EnumConstants)
                    {
                        bool isSelected = false;
                        // Only the first constant whose name matches is marked selected, even if
                        // names repeat.
                        if (!alreadySelected && String.Equals(constant.Name, value))
                        {
                            alreadySelected = true;
                            isSelected = true;
                        }

                        // A selected item assigns itself to Value inside its own constructor,
                        // which writes its name back into Model.Value.
                        this._items.Add(new EnumItemViewModel(constant.Name, isSelected, this));
                    }
                }
                // Sorting is applied to the default collection view, so bound controls show the
                // names in ascending order while _items keeps the definition order.
                ICollectionView view = CollectionViewSource.GetDefaultView(this._items);
                view.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            }
            #endregion Constructors

            #region Properties
            /// <summary>
            /// Gets the collection of possible enum items that can be used as the value of
            /// this key.
            /// </summary>
            public List<Object> Items
            {
                get { return this._items; }
            }

            /// <summary>
            /// Gets or sets the current value of this map key.
            /// </summary>
            public Object Value
            {
                get
                {
                    // The lookup is by name against the stored text. If no constant matches, the
                    // getter returns null.
                    foreach (EnumItemViewModel item in _items)
                    {
                        if (String.Equals(item.Name, Model.Value))
                        {
                            return item;
                        }
                    }
                    return null;
                }
                set
                {
                    // Only an EnumItemViewModel may be assigned; any other object throws an
                    // invalid cast, and a null throws a null reference.
                    Model.Value = ((EnumItemViewModel)value).Name;
                }
            }
            #endregion Properties

            #region Classes
            /// <summary>
            /// Represents a view model of a item inside the enum parent.
            /// </summary>
            private class EnumItemViewModel : NotifyPropertyChangedBase
            {
                #region Fields
                /// <summary>
                /// Private field containing the name of this enum constant.
                /// </summary>
                private String _name;

                /// <summary>
                /// Private field indicating whether this constant is the currently
                /// selected one or not.
                /// </summary>
                private bool _isSelected;

                /// <summary>
                /// Private field containing the enum map key that owns this item.
                /// </summary>
                private EnumMapKey _parent;
                #endregion Fields

                #region Constructors
                /// <summary>
                /// Initialises a new instance of the <see cref="EnumItemViewModel"/> class.
                /// </summary>
                /// <param name="name">
                /// The name of the constant that this view model represents.
                /// </param>
                /// <param name="isSelected">
                /// A value indicating whether the constant is currently selected.
                /// </param>
                /// <param name="parent">
                /// The enum map key that owns this item.
                /// </param>
                public EnumItemViewModel(
                    string name, bool isSelected, EnumMapKey parent)
                {
                    this._name = name;
                    this._isSelected = isSelected;
                    this._parent = parent;
                    if (this._isSelected)
                    {
                        // _parent must be set before this line, because it writes through the
                        // owning key.
                        this._parent.Value = this;
                    }
                }
                #endregion Constructors

                #region Properties
                /// <summary>
                /// Gets or sets a value indicating whether the this is the currently
                /// selected
                /// enum constant for the attached tunable.
                /// </summary>
                public bool IsSelected
                {
                    get { return this._isSelected; }
                    set
                    {
                        // The key is written only when the flag actually changes to true. Clearing
                        // selection never changes the key.
                        if (SetProperty(ref this._isSelected, value, "IsSelected"))
                        {
                            if (value)
                            {
                                this._parent.Value = this;
                            }
                        }
                    }
                }

                /// <summary>
                /// Gets a value indicating the name of the enum constant this item
                /// represents.
                /// </summary>
                public String Name
                {
                    get { return this._name; }
                }
                #endregion Properties
            } // MapTunableCollection.EnumMapKey.EnumItemViewModel {Class}
            #endregion Classes
        } // MapTunableCollection.EnumMapKey {Class}

        /// <summary>
        /// Represents a view model of a string based map key.
        /// </summary>
        private class StringMapKey : MapKeyViewModel
        {
            #region Constructors
            /// <summary>
            /// Initialises a new instance of the <see cref="StringMapKey"/> class.
            /// </summary>
            /// <param name="mapTunable">
            /// The parent view model that this item belongs too.
            /// </param>
            /// <param name="mapItem">
            /// The current map item.
            /// </param>
            /// <param name="model">
            /// The model that represents the key value for a tunable.
            /// </param>
            public StringMapKey(
                MapTunableViewModel mapTunable, ITunable mapItem, KeyLookupItem model)
                : base(mapTunable, mapItem, model)
            {
            }
            #endregion Constructors

            #region Properties
            /// <summary>
            /// Gets a value indicating the current value of this key.
            /// </summary>
            public string Value
            {
                // Hash keys are edited as free text, with no conversion or range check.
                get { return Model.Value; }
                set { Model.Value = value; }
            }
            #endregion Properties
        } // MapTunableCollection.StringMapKey {Class}
        #endregion Classes
    } // LORVIVIO.Metadata.ViewModel.Tunables.MapTunableCollection {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
