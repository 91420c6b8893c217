/*
 * Wraps a char tunable whose value is a signed byte, so Value ranges from -128 to 127; reads and
 * writes go straight to the model with no copy kept.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class CharTunableViewModel : TunableViewModelBase<CharTunable>
    {
        #region Constructor(s)
        public CharTunableViewModel(CharTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public sbyte Value
        {
            get { return Model.Value; }
            set { Model.Value = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.CharTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
