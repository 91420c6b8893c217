/*
 * Wraps an integer tunable with a 32-bit int Value that reads and writes the model directly,
 * keeping no copy, while the base class supplies naming, locking and validation.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class IntTunableViewModel : TunableViewModelBase<IntTunable>
    {
        #region Constructor(s)
        public IntTunableViewModel(IntTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public int Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.IntTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
