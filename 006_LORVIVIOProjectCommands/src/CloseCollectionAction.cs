using LORVIVIO.Editor;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides a action that closes the opened project collection, asking the user about any unsaved changes first.
    /// </summary>
    public sealed class CloseCollectionAction : ButtonAction<ProjectCommandArgs>
    {
        #region Constructors
        /// <summary>
        /// Initialises a new instance of the <see cref="CloseCollectionAction"/> class.
        /// </summary>
        public CloseCollectionAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="CloseCollectionAction"/> class.
        /// </summary>
        public CloseCollectionAction(ProjectCommandResolver resolver)
            : base((data) => resolver(data))
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a value indicating whether the action can be executed for the specified parameter.
        /// </summary>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            return args != null && args.CollectionNode != null && args.CollectionNode.Loaded;
        }

        /// <summary>
        /// Closes the collection through the document manager service.
        /// </summary>
        public override void Execute(ProjectCommandArgs args)
        {
            IDocumentManagerService documentMan = GetService<IDocumentManagerService>();
            if (documentMan == null || args == null || args.CollectionNode == null)
            {
                return;
            }

            documentMan.CloseCollection(args.CollectionNode, true);
        }
        #endregion
    } // LORVIVIO.Project.Commands.CloseCollectionAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
