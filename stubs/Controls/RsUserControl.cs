// Stand-in for the general framework (LORVIVIO.Editor.Controls): base user control.
using System.Windows.Controls;

namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// The base class for the editor's user controls.
    /// </summary>
    public class RsUserControl : UserControl
    {
    } // RsUserControl
} // LORVIVIO.Editor.Controls
