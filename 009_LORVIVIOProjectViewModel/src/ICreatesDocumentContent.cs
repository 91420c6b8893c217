namespace LORVIVIO.Project.ViewModel
{
    /// <summary>
    /// A hierarchy node that hands content creation to a separate controller.
    /// </summary>
    public interface ICreatesDocumentContent : IHierarchyNode
    {
        /// <summary>
        /// Gets the object that has the ability to create the content data for this document.
        /// </summary>
        ICreateDocumentContentController CreateDocumentContentController { get; }
    } // ICreatesDocumentContent {Interface}
} // LORVIVIO.Project.ViewModel {Namespace}
