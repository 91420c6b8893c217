/*
 * Wraps a four-component boolean vector tunable, exposing W, X, Y and Z as separate bindable flags
 * that each read and write the matching model component directly.
 */
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class BoolVectorTunableViewModel : TunableViewModelBase<BoolVectorTunable>
    {
        #region Constructor(s)
        public BoolVectorTunableViewModel(BoolVectorTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each component is independent; setting one touches only that component of the model,
        /// never the other three.
        /// </summary>
        public bool W
        {
            get { return Model.W; }
            set { Model.W = value; }
        }

        public bool X
        {
            get { return Model.X; }
            set { Model.X = value; }
        }

        public bool Y
        {
            get { return Model.Y; }
            set { Model.Y = value; }
        }

        public bool Z
        {
            get { return Model.Z; }
            set { Model.Z = value; }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.BoolVectorTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
