/*
 * Wraps a single-precision float tunable; Value passes reads and writes straight to the model,
 * keeping no copy, while the base class supplies naming, locking and validation.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class FloatTunableViewModel : TunableViewModelBase<FloatTunable>
    {
        #region Constructor(s)
        public FloatTunableViewModel(FloatTunable tunable, ITunableViewModel parent)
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
    } // LORVIVIO.Metadata.ViewModel.Tunables.FloatTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
