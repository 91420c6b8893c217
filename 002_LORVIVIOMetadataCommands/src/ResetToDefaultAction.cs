/*
 * Resets every selected tunable's value to its default; the command is always enabled.
 */
using LORVIVIO.Editor;
using LORVIVIO.Metadata.ViewModel.Tunables;

namespace LORVIVIO.Metadata.Commands
{
    public sealed class ResetToDefaultAction : MetadataCommandActionBase
    {
        public ResetToDefaultAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public ResetToDefaultAction(MetadataCommandArgsResolver resolver)
            : base(resolver)
        {
        }

        public override bool CanExecute(MetadataCommandArgs args)
        {
            return true;
        }

        public override void Execute(MetadataCommandArgs args)
        {
            // An empty or null selection does nothing, because SelectedTunables returns an empty
            // sequence for null; each reset is done by the view model itself, without an undo
            // batch here.
            foreach (ITunableViewModel currTunable in args.SelectedTunables)
            {
                currTunable.ResetValueToDefault();
            }
        }
    } // LORVIVIO.Metadata.Commands.ResetToDefaultAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
