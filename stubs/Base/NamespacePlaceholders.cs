// Stand-in for the general framework: namespaces that current files import but use nothing from;
// each holds one placeholder type so that the using directives resolve.
namespace LORVIVIO.Base.Collections
{
    /// <summary>
    /// Placeholder that makes the namespace exist.
    /// </summary>
    public static class CollectionsPlaceholder
    {
    } // CollectionsPlaceholder
} // LORVIVIO.Base.Collections

namespace LORVIVIO.Base.Command
{
    /// <summary>
    /// Placeholder that makes the namespace exist.
    /// </summary>
    public static class CommandPlaceholder
    {
    } // CommandPlaceholder
} // LORVIVIO.Base.Command

namespace LORVIVIO.Editor.View.Controls.Perforce
{
    /// <summary>
    /// Placeholder that makes the namespace exist.
    /// </summary>
    public static class PerforceViewPlaceholder
    {
    } // PerforceViewPlaceholder
} // LORVIVIO.Editor.View.Controls.Perforce

namespace LORVIVIO.Editor.View.Dialogs
{
    /// <summary>
    /// Placeholder that makes the namespace exist.
    /// </summary>
    public static class DialogsPlaceholder
    {
    } // DialogsPlaceholder
} // LORVIVIO.Editor.View.Dialogs
