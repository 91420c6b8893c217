/*
 * Opens a collection file and reports the result through CollectionOpened. The path comes from the
 * target argument or, when that is null, from an open-file dialog filtered by the collection
 * definition. If the collection is already loaded from that same path, only the event is raised,
 * with its flag set to true. Otherwise the current collection is closed, the path is loaded into
 * the same collection node and the event is raised with the flag false.
 */
using System;
using LORVIVIO.Editor;
using LORVIVIO.Editor.Controls.Dock.ViewModel;
using LORVIVIO.Project.ViewModel;

namespace LORVIVIO.Project.Commands
{

    /// <summary>
    /// 
    /// </summary>
    public sealed class OpenCollectionAction :
        ButtonAction<ProjectCommandArgs, String>
    {
        /// <summary>
        /// 
        /// </summary>
        public event EventHandler<CollectionOpenedEventArgs> CollectionOpened;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="serviceProvider"></param>
        public OpenCollectionAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="resolver"></param>
        public OpenCollectionAction(ProjectCommandResolver resolver)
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
        public override bool CanExecute(ProjectCommandArgs args, String target)
        {
            // CollectionNode is required because Execute reads its definition's filter and loads
            // into it; the target itself is not checked here.
            if (args == null || args.CollectionNode == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="args"></param>
        public override void Execute(ProjectCommandArgs args, String target)
        {
            ICommonDialogService dialogService = this.GetService<ICommonDialogService>();
            if (dialogService == null)
            {
                return;
            }

            String path = target;
            // The dialog appears only when no target was given; cancelling it throws
            // OperationCanceledException instead of returning.
            if (path == null && !dialogService.ShowOpenFile(null, null, args.CollectionNode.Definition.Filter, 0, out path))
            {
                throw new OperationCanceledException();
            }

            // The comparison is ordinal and case-sensitive, so "C:\A.col" and "c:\a.col" count as
            // different paths and the collection is closed and reloaded.
            if (args.CollectionNode.Loaded &&
                String.Equals(args.CollectionNode.FullPath, path))
            {
                if (this.CollectionOpened != null)
                {
                    this.CollectionOpened(this, new CollectionOpenedEventArgs(args.CollectionNode, path, true));
                }
                return;
            }

            CloseCollectionAction closeAction = new CloseCollectionAction(this.ServiceProvider);
            // The close runs without a CanExecute check, unlike the create and open-project
            // actions.
            closeAction.Execute(args);

            args.CollectionNode.Load(path);

            if (this.CollectionOpened != null)
            {
                // False in the event marks a collection that was actually loaded by this call.
                this.CollectionOpened(this, new CollectionOpenedEventArgs(args.CollectionNode, path, false));
            }
        }
    } // LORVIVIO.Project.Commands.OpenCollectionAction {Class}
} // LORVIVIO.Project.Commands {Namespace}
