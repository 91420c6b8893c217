/*
 * Reloads a project that is currently not loaded. CanExecute enables the command only when exactly
 * one node is selected, that node is a project, and the project is not loaded. Execute takes the
 * first selected node again and calls Reload on it if it is a project.
 */
using System.Linq;
using LORVIVIO.Editor;
using LORVIVIO.Project.Commands.Resources;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class ReloadProjectAction :
        ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceProvider"></param>
        public ReloadProjectAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public ReloadProjectAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            if (args == null)
            {
                return false;
            }

            // Exactly one selected node is required; any other count disables the command.
            if (args.SelectedNodes != null && args.SelectionCount == 1)
            {
                ProjectNode node = args.SelectedNodes.FirstOrDefault() as ProjectNode;
                if (node != null)
                {
                    // Only an unloaded project enables the command, so a loaded project cannot be
                    // reloaded through it.
                    return !node.Loaded;
                }
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {
            // Execute checks the node type again but not the loaded state, so it relies on
            // CanExecute for that rule.
            ProjectNode node = args.SelectedNodes.FirstOrDefault() as ProjectNode;
            if (node == null)
            {
                return;
            }

            node.Reload();
        }
    } // LORVIVIO.Project.Commands.ReloadProjectAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
