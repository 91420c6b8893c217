using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;
using System.Collections.Generic;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides a action to save all the documents, project and project collections
    /// that are modified.
    /// </summary>
    public sealed class SaveAllAction : ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="SaveAllAction"/> class.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that is to be used to obtain services.
        /// </param>
        public SaveAllAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="SaveAllAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The delegate that can be used to resolve the real type from the generic
        /// command data object.
        /// </param>
        public SaveAllAction(ProjectCommandResolver resolver)
            : base((data) => resolver(data))
        {
        }

        /// <summary>
        /// Executes the action for the specified parameter.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            // The service lookup can return null; in that case nothing is saved and no error is
            // raised.
            IDocumentManagerService documentMan = GetService<IDocumentManagerService>();
            if (documentMan == null)
            {
                return;
            }

            // The collection is saved first, then its projects, then the open documents. Passing
            // false saves each item to its existing location without asking for a new one.
            if (documentMan.IsProjectCollectionModified(args.CollectionNode))
            {
                documentMan.SaveCollection(args.CollectionNode, false);
            }

            // Only projects returned by this collection's GetProjects are checked, so projects
            // outside the collection are not saved here.
            foreach (ProjectNode project in args.CollectionNode.GetProjects())
            {
                if (documentMan.IsProjectModified(project))
                {
                    documentMan.SaveProject(project, false);
                }
            }

            // Modified documents are gathered first and saved in a single call. If none are
            // modified, an empty list is still passed to SaveDocuments.
            List<DocumentItem> modifiedDocs = new List<DocumentItem>();
            foreach (DocumentItem document in documentMan.OpenedDocuments)
            {
                if (documentMan.IsDocumentModified(document))
                {
                    modifiedDocs.Add(document);
                }
            }

            documentMan.SaveDocuments(modifiedDocs, false);
        }
    }
} // LORVIVIO.Project.Commands
