namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Represents the method that is called when a hierarchy node should be renamed.
    /// </summary>
    /// <param name="node">
    /// The node to rename.
    /// </param>
    public delegate void RenameNodeDelegate(IHierarchyNode node);

    /// <summary>
    /// Represents the method that is called when a hierarchy node should be selected.
    /// </summary>
    /// <param name="node">
    /// The node to select.
    /// </param>
    public delegate void SelectNodeDelegate(IHierarchyNode node);
} // LORVIVIO.Project.ViewModel {Namespace}
