using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using System.Collections.Generic;
using System.Linq;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Command logic for deleting the selected tunables.
    /// </summary>
    public sealed class DeleteTunableAction : MetadataCommandActionBase
    {
        public DeleteTunableAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public DeleteTunableAction(MetadataCommandArgsResolver resolver)
            : base(resolver)
        {
        }

        /// <summary>
        /// Every selected item must sit in a parent that can remove children; one failure disables
        /// the whole delete.
        /// </summary>
        public override bool CanExecute(MetadataCommandArgs args)
        {
            if (args.SelectedTunables == null || !args.SelectedTunables.Any())
            {
                return false;
            }

            foreach (ITunableViewModel item in args.SelectedTunables)
            {
                if (item == null || item.Model == null)
                {
                    return false;
                }

                IDynamicTunableParent parent = item.Model.Parent as IDynamicTunableParent;
                if (parent == null || parent.HasFixedLength)
                {
                    return false;
                }
            }
                        
            return true;
        }

        public override void Execute(MetadataCommandArgs args)
        {
            // Grab all the current tunables that are in the selection
            // and determine which of these tunables are those closest 
            // to the root
            IEnumerable<ITunable> selectedTunables =
                args.SelectedTunables.Select(t => t.Tunable);
            // Only the topmost selected nodes are removed; their selected descendants go with
            // them.
            List<ITunable> roots = this.CollectRoots(selectedTunables);

            // All removals share one undo batch, so one undo restores the whole deletion.
            using (UndoRedoBatch undoRedo = new UndoRedoBatch(args.UndoEngine))
            {
                foreach (ITunable root in roots)
                {
                    // Ask its parent to remove this tunable.
                    IDynamicTunableParent parent = root.Parent as IDynamicTunableParent;
                    if (parent != null)
                    {
                        parent.RemoveItem(root);
                    }
                }
            }
        }

        /// <summary>
        /// For deleting we need to know the nodes that are closest to the top
        /// as if the type is unknown when we try and remove it from its parent
        /// we will fail. i.e. in a tunable being the child of a structure.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private List<ITunable> CollectRoots(IEnumerable<ITunable> items)
        {
            // Starts from every selected item and drops each one that has a selected ancestor.
            // Selecting A, A/B and C leaves A and C.
            List<ITunable> roots = new List<ITunable>(items);
            foreach (ITunable item in items)
            {
                IModel parent = item.Parent;
                while (parent != null)
                {
                    if (items.Contains(parent))
                    {
                        roots.Remove(item);
                        break;
                    }

                    parent = parent.Parent;
                }
            }
            return roots;
        }
    } // DeleteTunableAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
