/*
 * Wraps a double-precision tunable; Value passes reads and writes straight to the model, keeping
 * no copy, and the base class supplies display text, the lock icon and validation.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class DoubleTunableViewModel : TunableViewModelBase<DoubleTunable>
    {
        #region Constructor(s)
        public DoubleTunableViewModel(DoubleTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public double Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.DoubleTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
