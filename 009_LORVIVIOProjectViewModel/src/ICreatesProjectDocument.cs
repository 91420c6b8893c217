/*
 * A hierarchy node that can build a project document item for a full file path within a dock pane.
 */
using LORVIVIO.Editor.Controls.Dock.ViewModel;

namespace LORVIVIO.Project.ViewModel
{
    public interface ICreatesProjectDocument : IHierarchyNode
    {
        ProjectDocumentItem CreateDocument(DocumentPane pane, string fullPath);
    } // ICreatesProjectDocument {Interface}
} // LORVIVIO.Project.ViewModel {Namespace}
