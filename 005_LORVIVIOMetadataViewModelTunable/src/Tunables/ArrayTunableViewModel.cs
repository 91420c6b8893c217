/*
 * Presents an array tunable as an expandable tree node whose children are view models for the
 * array's elements, held in a TunableCollection built lazily over the model's tunables. The
 * TypeValue text (the element type name followed by the element count in brackets) and the
 * IsExpandable flag are computed on first read. After that, a CollectionChanged handler attached
 * to that collection keeps them current. ResetValueToDefault detaches the handler around the model
 * reset and recomputes both values once afterwards.
 */
using System;
using System.Collections.Specialized;
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class ArrayTunableViewModel : TunableViewModelBase<ArrayTunable>, ITunableViewModelParent
    {
        #region Fields
        /// <summary>
        /// False until the first read of IsExpandable or TypeValue; computing those values reads
        /// Tunables, which builds the child collection as a side effect.
        /// </summary>
        private bool _initialised;

        private bool _isExpandable;

        private TunableCollection _tunables;

        private String _typeValue;
        #endregion

        #region Constructor(s)
        public ArrayTunableViewModel(ArrayTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public override bool IsExpandable
        {
            get
            {
                if (!_initialised)
                {
                    Initialise();
                }
                return _isExpandable;
            }
        }

        public IReadOnlyViewModelCollection<ITunableViewModel> Tunables
        {
            get
            {
                // Built on first use; the handler is attached here so later count changes refresh
                // TypeValue and IsExpandable.
                if (_tunables == null)
                {
                    _tunables = new TunableCollection(Model.Tunables, this);
                    AddCollectionHandlers();
                }
                return _tunables;
            }
        }

        public override String TypeValue
        {
            get
            {
                if (!_initialised)
                {
                    Initialise();
                }
                return _typeValue;
            }
        }

        public override ITunableViewModel this[Int32 index]
        {
            get { return Tunables[index]; }
        }

        public override ITunableViewModel this[ITunable model]
        {
            get
            {
                // Linear search by reference identity, not equality; returns null when no child
                // wraps the given model.
                foreach (ITunableViewModel viewModel in Tunables)
                {
                    if (Object.ReferenceEquals(viewModel.Model, model))
                    {
                        return viewModel;
                    }
                }
                return null;
            }
        }
        #endregion

        #region Methods
        public override void ResetValueToDefault()
        {
            // Detaching first keeps the model reset from triggering OnItemsChanged for each change
            // it makes; the two values are then refreshed once below.
            RemoveCollectionHandlers();
            base.ResetValueToDefault();
            AddCollectionHandlers();
            UpdateTypeValue();
            UpdateIsExpandable();
        }

        private void AddCollectionHandlers()
        {
            if (_tunables == null)
            {
                return;
            }

            INotifyCollectionChanged collection = _tunables;
            if (collection != null)
            {
                collection.CollectionChanged += OnItemsChanged;
            }
        }

        private void Initialise()
        {
            if (_initialised)
            {
                return;
            }

            // Set before the updates so that a re-entrant read of IsExpandable or TypeValue,
            // raised by their change notifications, does not start initialisation again.
            _initialised = true;
            UpdateTypeValue();
            UpdateIsExpandable();
        }

        private void OnItemsChanged(Object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateTypeValue();
            UpdateIsExpandable();
        }

        private void RemoveCollectionHandlers()
        {
            if (_tunables == null)
            {
                return;
            }

            INotifyCollectionChanged collection = _tunables;
            if (collection != null)
            {
                collection.CollectionChanged -= OnItemsChanged;
            }
        }

        private void UpdateIsExpandable()
        {
            // An empty array cannot be expanded in the tree.
            bool expandable = Tunables.Count > 0;
            SetProperty(ref _isExpandable, expandable, "IsExpandable");
        }

        private void UpdateTypeValue()
        {
            String count = Tunables.Count.ToStringInvariant();

            IMember elementType = Model.ArrayMember.ElementType;
            String typeName = elementType.TypeName;
            // Pointer elements show the referenced structure's short type with a trailing
            // asterisk, struct elements show the structure's short type, and any other element
            // uses the member's own TypeName.
            PointerMember pointerElementType = elementType as PointerMember;
            if (pointerElementType != null && pointerElementType.ReferencedStructure != null)
            {
                typeName = pointerElementType.ReferencedStructure.ShortDataType + "*";
            }
            else
            {
                StructMember structElementType = elementType as StructMember;
                if (structElementType != null)
                {
                    typeName = structElementType.ReferencedStructure.ShortDataType;
                }
            }
            
            // For example, three pointer elements to a structure whose ShortDataType is Foo give
            // Foo*[3].
            String value = "{0}[{1}]".FormatCurrent(typeName, count);
            SetProperty(ref _typeValue, value, "TypeValue");
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.ArrayTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
