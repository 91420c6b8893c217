/*
 * Expands the first selected tunable through TunableExpansionDelegate, passing true where
 * ExpandAction passes false. The command is enabled only when that first item is expandable.
 * Execute does nothing when no delegate is set.
 */
using LORVIVIO.Editor;
using System.Linq;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// <see cref="LORVIVIO.Editor.SharedCommands.SolvitraCommands.ExpandAll"/> Command logic.
    /// </summary>
    public sealed class ExpandAllAction : MetadataCommandActionBase
    {
        public ExpandAllAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public ExpandAllAction(MetadataCommandArgsResolver resolver)
            : base(resolver)
        {
        }

        public override bool CanExecute(MetadataCommandArgs args)
        {
            // Only the first selected tunable counts; an empty selection disables the command.
            var item = args.SelectedTunables.FirstOrDefault();
            if (item == null)
            {
                return false;
            }

            return item.IsExpandable;
        }

        public override void Execute(MetadataCommandArgs args)
        {
            var item = args.SelectedTunables.FirstOrDefault();
            if (item == null)
            {
                return;
            }

            if (args.TunableExpansionDelegate != null)
            {
                args.TunableExpansionDelegate(item, true);
            }
        }
    } // ExpandAllAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
