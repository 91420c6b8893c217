using System.Windows;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class LocateInExplorerAction : LORVIVIO.Editor.ButtonAction<ProjectCommandArgs>
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public LocateInExplorerAction(ProjectCommandResolver resolver)
            : base(new LORVIVIO.Editor.ParameterResolverDelegate<ProjectCommandArgs>(resolver.Invoke))
        {
        }

        /// <summary>
        /// Determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>
        /// True if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(ProjectCommandArgs args)
        {
            // CanExecute only needs an active document; the selection delegate is checked at
            // execute time, so the button can be enabled yet do nothing when no delegate is
            // supplied.
            if (args == null)
            {
                return false;
            }

            if (args.ViewSite != null && args.ViewSite.ActiveDocument != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args)
        {
            if (args == null || args.NodeSelectionDelegate == null)
            {
                return;
            }

            if (args.ViewSite == null || args.ViewSite.ActiveDocument == null)
            {
                return;
            }

            // Only project documents know their tree node; any other kind of active document is
            // ignored without error.
            ProjectDocumentItem document = args.ViewSite.ActiveDocument as ProjectDocumentItem;
            if (document != null && document.FileNode != null)
            {
                // Selecting the entry is left to the caller's delegate, so this action never
                // touches the tree view itself.
                args.NodeSelectionDelegate(document.FileNode);
            }
        }
    } // LORVIVIO.Project.Commands.LocateInExplorerAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
