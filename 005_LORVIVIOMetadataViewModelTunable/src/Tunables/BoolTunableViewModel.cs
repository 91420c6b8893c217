/*
 * Wraps a boolean tunable for editing; Value reads and writes the model directly, keeping no copy,
 * and the shared base class supplies naming, locking and validation.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class BoolTunableViewModel : TunableViewModelBase<BoolTunable>
    {
        #region Constructor(s)
        public BoolTunableViewModel(BoolTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public bool Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.BoolTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
