using System;
using System.Collections.Generic;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Base.Extensions;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    /// <summary>
    /// Base for a map entry's key: a key change revalidates every other key in the same map, so a
    /// duplicate check stays correct on both sides.
    /// </summary>
    public abstract class MapKeyViewModel : ValidatingViewModelBase<KeyLookupItem>
    {
        #region Fields
        /// <summary>
        /// The private field used by the <see cref="MapItem"/> property.
        /// </summary>
        private ITunable _mapItem;

        /// <summary>
        /// The private field used by the <see cref="MapTunable"/> property.
        /// </summary>
        private MapTunableViewModel _mapTunableViewModel;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MapKeyViewModel"/> class.
        /// </summary>
        protected MapKeyViewModel(MapTunableViewModel map, ITunable item, KeyLookupItem key)
            : base(key, true, true)
        {
            _mapItem = item;
            _mapTunableViewModel = map;
        }
        #endregion

        #region Properties
        public ITunable MapItem
        {
            get { return _mapItem; }
        }

        public MapTunable MapTunable
        {
            get { return _mapTunableViewModel.Model; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Comsumes information about the data validation that has been run.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that has been validated.
        /// </param>
        protected override void OnValidationRun(string propertyName)
        {
            if (String.Equals(propertyName, "Value"))
            {
                // Copies the list first so that validation raising change events cannot modify the
                // collection being enumerated.
                IList<ITunableViewModel> items = new List<ITunableViewModel>(_mapTunableViewModel.Tunables);
                foreach (ITunableViewModel viewModel in items)
                {
                    MapKeyViewModel key = viewModel.MapKey;
                    // This key is skipped because it has just been validated; revalidating it here
                    // would recurse without end.
                    if (key != null && !Object.ReferenceEquals(key, this))
                    {
                        key.Validate();
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether validation should be run when the specified property changes.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property that has changed.
        /// </param>
        protected override bool ShouldRunValidation(string propertyName)
        {
            // Only Value changes validate a key; other properties never do.
            return String.Equals(propertyName, "Value");
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.MapKeyViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
