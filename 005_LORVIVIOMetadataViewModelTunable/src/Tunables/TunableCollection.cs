/*
 * Turns tunable data models into their view models. ConvertItem reads the simple runtime type name
 * of each model, compares it with a fixed list of names, casts the model to that class and builds
 * the matching view model with the stored parent. A name not on the list yields null. The public
 * constructor stores the parent and then loads the source. The protected constructor only stores
 * the parent, so a derived collection such as MapTunableCollection can set its own fields before
 * it calls ResetSourceItems itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LORVIVIO.Editor;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Represents a collection of item view models that wrap the metadata tunable object
    /// and provide view specific properties that wrap the base properties to handle
    /// model changes.
    /// </summary>
    public class TunableCollection : CollectionConverter<ITunable, ITunableViewModel>
    {
        #region Fields
        /// <summary>
        /// The view model that is the parent of this item.
        /// </summary>
        private ITunableViewModel _parent;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="TunableCollection"/> class.
        /// </summary>
        /// <param name="source">
        /// The model items that should be converted into this view model collection.
        /// </param>
        /// <param name="parent">
        /// The view model that is the parent of the items in this collection.
        /// </param>
        public TunableCollection(IEnumerable<ITunable> source, ITunableViewModel parent)
            : base(Enumerable.Empty<Object>(), null)
        {
            // The parent is stored before the source is loaded so that every view model built from
            // the source receives it. The base constructor is given an empty sequence and null, so
            // the real items only arrive through ResetSourceItems.
            _parent = parent;
            // Loading here, after the field assignment, keeps the order that conversion needs.
            // Derived classes use the protected constructor instead, because their ConvertItem
            // overrides read fields that are not yet set at this point.
            ResetSourceItems(source);
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="TunableCollection"/> class.
        /// </summary>
        /// <param name="parent">
        /// The view model that is the parent of the items in this collection.
        /// </param>
        protected TunableCollection(ITunableViewModel parent)
            : base(Enumerable.Empty<Object>(), null)
        {
            // No items are loaded here. MapTunableCollection first assigns _mapTunableViewModel,
            // which its ConvertItem reads to attach map keys, and then calls ResetSourceItems.
            _parent = parent;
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
            // The choice rests on the exact simple name of the runtime type and not on type tests.
            // A subclass with a different name therefore matches none of the branches. A null
            // tunable fails here, before any branch is reached.
            Type type = tunable.GetType();
            // Example: a model whose runtime type is FloatTunable has the name "FloatTunable". It
            // fails the ten earlier comparisons, matches at the FloatTunable branch and comes back
            // as a FloatTunableViewModel holding _parent.
            string name = type.Name;

            // String.Equals on two strings compares ordinally and is case-sensitive, so
            // "arrayTunable" would not match here. Each name appears only once in the list, so the
            // order of the branches does not change the result.
            if (String.Equals(name, "ArrayTunable"))
            {
                ArrayTunable castTunable = tunable as ArrayTunable;
                return new ArrayTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "BitsetTunable"))
            {
                BitsetTunable castTunable = tunable as BitsetTunable;
                return new BitsetTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "BoolTunable"))
            {
                BoolTunable castTunable = tunable as BoolTunable;
                return new BoolTunableViewModel(castTunable, _parent);
            }
            // BoolVectorTunable and BoolVTunable are separate names with separate view models.
            // Because the comparison is exact, neither can be taken for the other.
            if (String.Equals(name, "BoolVectorTunable"))
            {
                BoolVectorTunable castTunable = tunable as BoolVectorTunable;
                return new BoolVectorTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "BoolVTunable"))
            {
                BoolVTunable castTunable = tunable as BoolVTunable;
                return new BoolVTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "CharTunable"))
            {
                CharTunable castTunable = tunable as CharTunable;
                return new CharTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "ColourTunable"))
            {
                ColourTunable castTunable = tunable as ColourTunable;
                return new ColourTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "DoubleTunable"))
            {
                DoubleTunable castTunable = tunable as DoubleTunable;
                return new DoubleTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "EnumTunable"))
            {
                EnumTunable castTunable = tunable as EnumTunable;
                return new EnumTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Float16Tunable"))
            {
                Float16Tunable castTunable = tunable as Float16Tunable;
                return new Float16TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "FloatTunable"))
            {
                FloatTunable castTunable = tunable as FloatTunable;
                return new FloatTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "IntTunable"))
            {
                IntTunable castTunable = tunable as IntTunable;
                return new IntTunableViewModel(castTunable, _parent);
            }
            // Mat33VTunableViewModel reads nine step sizes from indices 0 to 8 of the member's
            // Step array and marks all nine element properties for validation.
            if (String.Equals(name, "Mat33VTunable"))
            {
                Mat33VTunable castTunable = tunable as Mat33VTunable;
                return new Mat33VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Mat34VTunable"))
            {
                Mat34VTunable castTunable = tunable as Mat34VTunable;
                return new Mat34VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Mat44VTunable"))
            {
                Mat44VTunable castTunable = tunable as Mat44VTunable;
                return new Mat44VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Matrix34Tunable"))
            {
                Matrix34Tunable castTunable = tunable as Matrix34Tunable;
                return new Matrix34TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Matrix44Tunable"))
            {
                Matrix44Tunable castTunable = tunable as Matrix44Tunable;
                return new Matrix44TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "PointerTunable"))
            {
                PointerTunable castTunable = tunable as PointerTunable;
                return new PointerTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "PtrDiffTunable"))
            {
                PtrDiffTunable castTunable = tunable as PtrDiffTunable;
                return new PtrDiffTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "ScalarVTunable"))
            {
                ScalarVTunable castTunable = tunable as ScalarVTunable;
                return new ScalarVTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "ShortTunable"))
            {
                ShortTunable castTunable = tunable as ShortTunable;
                return new ShortTunableViewModel(castTunable, _parent);
            }
            // The signed and unsigned integer widths each have their own branch and view model,
            // from 8 to 64 bits, alongside the separate IntTunable, ShortTunable, SizeTTunable and
            // PtrDiffTunable branches.
            if (String.Equals(name, "Signed16Tunable"))
            {
                Signed16Tunable castTunable = tunable as Signed16Tunable;
                return new Signed16TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Signed32Tunable"))
            {
                Signed32Tunable castTunable = tunable as Signed32Tunable;
                return new Signed32TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Signed64Tunable"))
            {
                Signed64Tunable castTunable = tunable as Signed64Tunable;
                return new Signed64TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Signed8Tunable"))
            {
                Signed8Tunable castTunable = tunable as Signed8Tunable;
                return new Signed8TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "SizeTTunable"))
            {
                SizeTTunable castTunable = tunable as SizeTTunable;
                return new SizeTTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "StringTunable"))
            {
                StringTunable castTunable = tunable as StringTunable;
                return new StringTunableViewModel(castTunable, _parent);
            }
            // Struct tunables get their own view model here like any other entry. Any nesting
            // below them is left to that view model, not to this collection.
            if (String.Equals(name, "StructTunable"))
            {
                StructTunable castTunable = tunable as StructTunable;
                return new StructTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Unsigned16Tunable"))
            {
                Unsigned16Tunable castTunable = tunable as Unsigned16Tunable;
                return new Unsigned16TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Unsigned32Tunable"))
            {
                Unsigned32Tunable castTunable = tunable as Unsigned32Tunable;
                return new Unsigned32TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Unsigned64Tunable"))
            {
                Unsigned64Tunable castTunable = tunable as Unsigned64Tunable;
                return new Unsigned64TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Unsigned8Tunable"))
            {
                Unsigned8Tunable castTunable = tunable as Unsigned8Tunable;
                return new Unsigned8TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vec2VTunable"))
            {
                Vec2VTunable castTunable = tunable as Vec2VTunable;
                return new Vec2VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vec3VTunable"))
            {
                Vec3VTunable castTunable = tunable as Vec3VTunable;
                return new Vec3VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vec4VTunable"))
            {
                Vec4VTunable castTunable = tunable as Vec4VTunable;
                return new Vec4VTunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vector2Tunable"))
            {
                Vector2Tunable castTunable = tunable as Vector2Tunable;
                return new Vector2TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vector3Tunable"))
            {
                Vector3Tunable castTunable = tunable as Vector3Tunable;
                return new Vector3TunableViewModel(castTunable, _parent);
            }
            if (String.Equals(name, "Vector4Tunable"))
            {
                Vector4Tunable castTunable = tunable as Vector4Tunable;
                return new Vector4TunableViewModel(castTunable, _parent);
            }
            // A map tunable nested inside another collection gets a MapTunableViewModel whose
            // parent is _parent. That view model builds its children lazily through its Tunables
            // property, as a MapTunableCollection whose parent is the map view model itself.
            if (String.Equals(name, "MapTunable"))
            {
                MapTunable castTunable = tunable as MapTunable;
                return new MapTunableViewModel(castTunable, _parent);
            }
            // An unknown type name gives null instead of an exception.
            // MapTunableCollection.ConvertItem checks for this null and returns it before it tries
            // to attach a map key.
            return null;
        }
        #endregion Methods
    } // LORVIVIO.Metadata.ViewModel.Tunables.TunableCollection {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
