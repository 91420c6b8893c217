/*
 * Exposes a colour tunable as a WPF Color by unpacking and repacking the model's integer as four
 * bytes, with alpha in the top byte down to blue in the lowest.
 */
using LORVIVIO.Metadata.Model.Tunables;
using System.Windows.Media;

namespace LORVIVIO.Metadata.ViewModel.Tunables
{
    public class ColourTunableViewModel : TunableViewModelBase<ColourTunable>
    {
        #region Constructor(s)
        public ColourTunableViewModel(ColourTunable tunable, ITunableViewModel parent)
            : base(tunable, parent)
        {
        }
        #endregion

        #region Properties
        public Color Value
        {
            get
            {
                // For example, 16909060 (0x01020304) gives alpha 1, red 2, green 3 and blue 4, and
                // the setter packs that colour back to the same number.
                int colorValue = Model.Value;
                byte a = (byte)((colorValue & 0xFF000000) >> 24);
                byte r = (byte)((colorValue & 0x00FF0000) >> 16);
                byte g = (byte)((colorValue & 0x0000FF00) >> 8);
                byte b = (byte)((colorValue & 0x000000FF));
                return Color.FromArgb(a, r, g, b);
            }
            set
            {
                Model.Value = (value.A << 24) | (value.R << 16) | (value.G << 8) | value.B;
            }
        }
        #endregion
    } // LORVIVIO.Metadata.ViewModel.Tunables.ColourTunableViewModel {Class}
} // LORVIVIO.Metadata.ViewModel.Tunables {Namespace}
