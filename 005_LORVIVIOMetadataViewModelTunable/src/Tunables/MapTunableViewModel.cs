using System;
using System.Collections.Specialized;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Represents a view model wrapper for a map tunable.
    /// </summary>
    public class MapTunableViewModel : TunableViewModelBase<MapTunable>, ITunableViewModelParent
    {
        #region Fields
        /// <summary>
        /// Private field indicating whether this view model has been initialised or
        /// not.
        /// </summary>
        private bool _initialised;

        /// <summary>
        /// Private field for the <see cref="IsExpandable"/> property.
        /// </summary>
        private bool _isExpandable;

        /// <summary>
        /// Private field for the <see cref="Tunables"/> property.
        /// </summary>
        private TunableCollection _tunables;

        /// <summary>
        /// Private field for the <see cref="TypeValue"/> property.
        /// </summary>
        private String _typeValue;
        #endregion Fields

        #region Constructor
        /// <summary>
        /// Initialises a new instance of the <see cref="MapTunableViewModel"/> class.
        /// </summary>
        /// <param name="tunable">
        /// The tunable instance this view models.
        /// </param>
        /// <param name="parent">
        /// The parent item that the view model represents.
        /// </param>
        public MapTunableViewModel(MapTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion Constructor
 
        #region Properties
        /// <summary>
        /// Gets a value indicating whether this display item can be expanded at all.
        /// </summary>
        public override bool IsExpandable
        {
            // The type label and expandable state are computed lazily on first read, because they
            // need the model's member definition.
            get
            {
                if (!_initialised)
                {
                    this.Initialise();
                }
                return this._isExpandable;
            }
        }

        /// <summary>
        /// Gets the collection of child tunables contained in this map.
        /// </summary>
        public IReadOnlyViewModelCollection<ITunableViewModel> Tunables
        {
            get
            {
                if (_tunables == null)
                {
                    // Reading Count in UpdateIsExpandable also creates the child collection, so
                    // Initialise builds all child view models.
                    _tunables = new MapTunableCollection(this.Model.Tunables, this);
                    // The change handler is attached only once, when the collection is first
                    // created.
                    AddCollectionHandlers();
                }
                return _tunables;
            }
        }

        /// <summary>
        /// Gets a value indicating the value of this tunable type.
        /// </summary>
        public override String TypeValue
        {
            get
            {
                if (!_initialised)
                {
                    this.Initialise();
                }
                return this._typeValue;
            }
        }
        #endregion Properties

        #region Indexers
        /// <summary>
        /// Gets the child tunable at the specified index.
        /// </summary>
        /// <param name="index">
        /// The zero-based index of the tunable to get.
        /// </param>
        /// <returns>
        /// The child tunable at the specified index.
        /// </returns>
        public override ITunableViewModel this[int index]
        {
            // Reading by index forces the child collection to be built first.
            get { return this.Tunables[index]; }
        }

        /// <summary>
        /// Gets the child tunable represented by the specified model, of null if the it
        /// cannot be found.
        /// </summary>
        /// <param name="model">
        /// The model whose view model needs to be returned.
        /// </param>
        /// <returns>
        /// The child tunable for the specified model.
        /// </returns>
        public override ITunableViewModel this[ITunable model]
        {
            get
            {
                foreach (ITunableViewModel viewModel in this.Tunables)
                {
                    // Children are matched by reference identity of the model, not by value
                    // equality.
                    if (Object.ReferenceEquals(viewModel.Model, model))
                    {
                        return viewModel;
                    }
                }

                return null;
            }
        }
        #endregion Indexers

        #region Methods
        /// <summary>
        /// Adds a collection changed event handler to the collection if its not null.
        /// </summary>
        private void AddCollectionHandlers()
        {
            if (this._tunables == null)
            {
                return;
            }

            INotifyCollectionChanged collection = this._tunables;
            if (collection != null)
            {
                collection.CollectionChanged += this.OnItemsChanged;
            }
        }

        /// <summary>
        /// Initialises this view model.
        /// </summary>
        private void Initialise()
        {
            if (this._initialised)
            {
                return;
            }

            // The flag is set before the updates run, so an update that re-reads IsExpandable or
            // TypeValue does not start Initialise again.
            this._initialised = true;
            this.UpdateTypeValue();
            this.UpdateIsExpandable();
        }

        /// <summary>
        /// Any add, remove or reset revalidates every key, because a change to one entry can create
        /// or clear a duplicate on another.
        /// </summary>
        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateIsExpandable();
            foreach (ITunableViewModel item in _tunables)
            {
                MapKeyViewModel key = item.MapKey;
                if (key != null)
                {
                    key.Validate();
                }
            }
        }

        /// <summary>
        /// Removes the collection changed event handler from the collection if it is not
        /// null.
        /// </summary>
        private void RemoveCollectionHandlers()
        {
            // This is the counterpart of AddCollectionHandlers and must detach the same handler
            // from the same collection.
            if (this._tunables == null)
            {
                return;
            }

            INotifyCollectionChanged collection = this._tunables;
            if (collection != null)
            {
                collection.CollectionChanged -= this.OnItemsChanged;
            }
        }

        /// <summary>
        /// Updates the value for the <see cref="IsExpandable"/> property.
        /// </summary>
        private void UpdateIsExpandable()
        {
            bool expandable = this.Tunables.Count > 0;
            this.SetProperty(ref this._isExpandable, expandable, "IsExpandable");
        }

        /// <summary>
        /// Updates the value for the <see cref="TypeValue"/> property.
        /// </summary>
        private void UpdateTypeValue()
        {
            String keyTypeString = null;
            // The labels are built in the form atMap<s32, ElementType>. For example, a binary map
            // keyed by u8 holding pointers to a structure with short type Foo gives
            // "atBinaryMap<u8, Foo*>".
            switch (this.Model.MapMember.Key)
            {
                case KeyType.Enum:
                    {
                        IEnumeration enumeration = this.Model.MapMember.EnumKey;
                        if (enumeration != null)
                        {
                            keyTypeString = enumeration.ShortDataType;
                        }
                        else
                        {
                            // An Enum key whose enumeration definition is missing still gets a
                            // label, so the tree shows "unknown enum" instead of failing.
                            keyTypeString = "unknown enum";
                        }
                    }
                    break;
                case KeyType.Signed16:
                    keyTypeString = "s16";
                    break;
                case KeyType.Signed32:
                    keyTypeString = "s32";
                    break;
                case KeyType.Signed8:
                    keyTypeString = "s8";
                    break;
                case KeyType.UnsignedInt16:
                    keyTypeString = "u16";
                    break;
                case KeyType.Unsigned32:
                    keyTypeString = "u32";
                    break;
                case KeyType.Unsigned8:
                    keyTypeString = "u8";
                    break;
                case KeyType.HashString:
                    keyTypeString = "atHashString";
                    break;
                case KeyType.HashValue:
                    keyTypeString = "atHashValue";
                    break;
                default:
                    keyTypeString = "unknown";
                    break;
            }

            String mapTypeString = null;
            switch (this.Model.MapMember.Type)
            {
                case MapType.Defined:
                    mapTypeString = "atMap";
                    break;
                case MapType.Binary:
                    mapTypeString = "atBinaryMap";
                    break;
                default:
                    mapTypeString = "unknown";
                    break;
            }

            string elementType = this.Model.ElementType.TypeName;
            // Pointer elements are labelled with the referenced structure's short type plus "*".
            // Struct elements are labelled with that structure's short type, and every other
            // element keeps its TypeName.
            PointerMember pointer = this.Model.ElementType as PointerMember;
            if (pointer != null)
            {
                elementType = pointer.ReferencedStructure.ShortDataType + "*";
            }
            else
            {
                StructMember structMember = this.Model.ElementType as StructMember;
                if (structMember != null)
                {
                    elementType = structMember.ReferencedStructure.ShortDataType;
                }
            }

            string typeValue = "{0}<{1}, {2}>".FormatCurrent(mapTypeString, keyTypeString, elementType);
            this.SetProperty(ref this._typeValue, typeValue, "TypeValue");
        }
        #endregion Methods
    } // LORVIVIO.Metadata.ViewModel.Tunables.MapTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
