/*
 * Mirrors the move-down action: moves the first selected tunable one position earlier within its
 * dynamic parent inside an undo batch, then reselects it at its new slot. Both methods walk the
 * same view-model, model and parent checks and return without acting when any link is missing.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using System.Linq;
using LORVIVIO.Metadata.Model.Tunables;

namespace LORVIVIO.Metadata.Commands
{
    public class MoveMetadataItemUpAction : ButtonAction<MetadataCommandArgs>
    {
        public MoveMetadataItemUpAction(MetadataCommandArgsResolver resolver) : base(resolver.Invoke)
        {
        }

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
            // Index 0 is already first and -1 means the tunable was not found, so both disable the
            // command; for example, index 2 of three can move to 1.
            return index > 0;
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
            // Repeats the CanExecute guard so that Execute never moves the first item or a missing
            // one.
            if (oldIndex <= 0)
            {
                return;
            }

            using (new UndoRedoBatch(args.UndoEngine))
            {
                parent.MoveItem(oldIndex, oldIndex - 1);
                if (args.TunableSelectionDelegate != null && selectedTunable.Parent != null)
                {
                    // The selection delegate is optional; without it or a view-model parent, the
                    // move still happens but the selection is left unchanged.
                    args.TunableSelectionDelegate(selectedTunable.Parent[oldIndex - 1]);
                }
            }
        }
    } // LORVIVIO.Metadata.Commands.MoveMetadataItemUpAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
