namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// Defines the methods needed to create a content object for a derived project node.
    /// </summary>
    public interface ICreateDocumentContentController
    {
        /// <summary>
        /// Creates a new document using the specified arguments.
        /// </summary>
        /// <param name="node">
        /// The project node that owns this command.
        /// </param>
        /// <param name="e">
        /// The arguments used to configure the new document content object.
        /// </param>
        /// <returns>
        /// The newly created document content object.
        /// </returns>
        object CreateContent(HierarchyNode node, CreateContentArgs e);
    } // ICreateDocumentContentController
} // LORVIVIO.Project.ViewModel
