/*
 * Wraps a BoolVTunable for editing; its Value passes straight through to the model's boolean with
 * no copy held here, while the base class handles naming, locking and validation.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class BoolVTunableViewModel : TunableViewModelBase<BoolVTunable>
    {
        #region Constructor(s)
        public BoolVTunableViewModel(BoolVTunable tunable, ITunableViewModel parent)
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
    } // LORVIVIO.Metadata.ViewModel.Tunables.BoolVTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
