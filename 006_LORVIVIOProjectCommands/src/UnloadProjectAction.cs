using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;
using System.Linq;

namespace LORVIVIO.Project.Commands
{
    /// <summary>
    /// Provides a action that can be used to unload the current
    /// project.
    /// </summary>
    public sealed class UnloadProjectAction : ButtonAction<ProjectCommandArgs>
    {

        /// <summary>
        /// Initialises a new instance of the <see cref="UnloadProjectAction"/> class.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that is to be used to obtain services.
        /// </param>
        public UnloadProjectAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="UnloadProjectAction"/> class.
        /// </summary>
        /// <param name="resolver">
        /// The delegate that can be used to resolve the real type from the generic
        /// command data object.
        /// </param>
        public UnloadProjectAction(ProjectCommandResolver resolver)
            : base((data) => resolver(data))
        {
        }

        /// <summary>
        /// Gets a value indicating whether the action can be executed for the specified parameter.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        /// <returns>
        /// <c>true</c> if the action can be executed with the current state; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Only a selection of exactly one node can enable the command; zero or several
            // selected nodes disable it.
            if (args.SelectionCount == 1)
            {
                ProjectNode project = args.SelectedNodes.FirstOrDefault() as ProjectNode;
                if (project != null)
                {
                    // The command is enabled only for a project that is currently loaded, so an
                    // unloaded project cannot be unloaded again.
                    return project.Loaded;
                }
            }

            // This covers a single selected node that is not a ProjectNode, as well as any
            // selection count other than one.
            return false;
        }

        /// <summary>
        /// Executes the action for the specified parameter.
        /// </summary>
        /// <param name="args">
        /// The parameter that the execution should be based off.
        /// </param>
        public override void Execute(ProjectCommandArgs args)
        {
            // The service lookup can return null; in that case nothing is unloaded.
            IDocumentManagerService documentMan = GetService<IDocumentManagerService>();
            if (documentMan == null)
            {
                return;
            }

            // Execute does not check SelectionCount again, so it always acts on the first selected
            // node. If that node is not a project, nothing happens.
            ProjectNode project = args.SelectedNodes.FirstOrDefault() as ProjectNode;
            if (project == null)
            {
                return; 
            }

            // Passing true prompts the user to save a modified project before it is unloaded.
            documentMan.UnloadProject(project, true);
        }
    }
} // LORVIVIO.Project.Commands
