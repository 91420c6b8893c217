// Stand-in for the general framework (LORVIVIO.Editor.Controls): virtualised tree with columns.
namespace LORVIVIO.Editor.Controls
{
    /// <summary>
    /// A <see cref="RsVirtualisedTreeView"/> shown with columns: set its View to a GridView
    /// whose tree column uses the <see cref="RsVirtualisedTreeView.TreeNodeTemplateKey"/>
    /// template; every cell's data context is the row's VirtualisedTreeNode.
    /// </summary>
    public class RsTreeListView : RsVirtualisedTreeView
    {
    } // RsTreeListView
} // LORVIVIO.Editor.Controls
