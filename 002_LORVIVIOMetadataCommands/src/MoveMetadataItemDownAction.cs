/*
 * Moves the first selected tunable one position later within its dynamic parent as an undoable
 * step, then reselects it. CanExecute and Execute repeat the same chain of checks from view model
 * to model to parent, so the command is enabled only when the move is possible.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using System.Linq;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Commands
{
    public class MoveMetadataItemDownAction : ButtonAction<MetadataCommandArgs>
    {
        public MoveMetadataItemDownAction(MetadataCommandArgsResolver resolver)
            : base(resolver.Invoke)
        {
        }

        /// <summary>
        /// Only the first selected tunable is considered; any further selections are ignored.
        /// </summary>
        public override bool CanExecute(MetadataCommandArgs args)
        {
            var selectedTunable = args.SelectedTunables.FirstOrDefault();
            if (selectedTunable == null)
            {
                return false;
            }

            ITunable tunable = selectedTunable.Model as ITunable;
            if (tunable == null)
            {
                return false;
            }

            IDynamicTunableParent parent = tunable.Parent as IDynamicTunableParent;
            if (parent == null)
            {
                return false;
            }

            int index = parent.IndexOf(tunable);
            // With three items, indices 0 and 1 can move down, while index 2 is last and -1 means
            // the tunable was not found, so neither of those can.
            return index < parent.ItemCount - 1 && index >= 0;
        }

        public override void Execute(MetadataCommandArgs args)
        {
            var selectedTunable = args.SelectedTunables.FirstOrDefault();
            if (selectedTunable == null)
            {
                return;
            }

            ITunable tunable = selectedTunable.Model as ITunable;
            if (tunable == null)
            {
                return;
            }

            IDynamicTunableParent parent = tunable.Parent as IDynamicTunableParent;
            if (parent == null)
            {
                return;
            }

            int oldIndex = parent.IndexOf(tunable);
            if (oldIndex == parent.ItemCount - 1)
            {
                return;
            }

            // Wrapping the move in an undo batch lets the UndoEngine from the args record it as
            // one step.
            using (new UndoRedoBatch(args.UndoEngine))
            {
                parent.MoveItem(oldIndex, oldIndex + 1);
                if (args.TunableSelectionDelegate != null && selectedTunable.Parent != null)
                {
                    // Selects the view-model item now at oldIndex + 1, the slot the moved tunable
                    // was placed in, read through the view-model parent.
                    args.TunableSelectionDelegate(selectedTunable.Parent[oldIndex + 1]);
                }
            }
        }
    } // LORVIVIO.Metadata.Commands.MoveMetadataItemDownAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
