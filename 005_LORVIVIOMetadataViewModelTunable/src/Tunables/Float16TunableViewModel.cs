/*
 * Wraps a Float16Tunable, exposing its value as a single-precision float; reads and writes go
 * straight to the model, so whatever conversion the model applies to the value happens there, not
 * in this class.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class Float16TunableViewModel : TunableViewModelBase<Float16Tunable>
    {
        #region Constructor(s)
        public Float16TunableViewModel(Float16Tunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public float Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.Float16TunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
