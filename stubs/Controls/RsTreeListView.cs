// Stand-in for the general framework (LORVIVIO.Editor.Controls): virtualised tree with columns.
namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A <see cref="RsVirtualisedTreeView"/> shown with GridView columns; each cell's data context is the row node.
    /// </summary>
    public class RsTreeListView : RsVirtualisedTreeView
    {
    } // RsTreeListView
} // LORVIVIO.Editor.Controls
