/*
 * Collapses the first selected tunable through TunableCollapseDelegate, passing false where
 * CollapseAllAction passes true. The command is enabled only when that first item is expandable.
 * Execute does nothing when no delegate is set.
 */
using LORVIVIO.Editor;
using System.Linq;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// <see cref="LORVIVIO.Editor.SharedCommands.SolvitraCommands.Collapse"/> Command logic.
    /// </summary>
    public sealed class CollapseAction : MetadataCommandActionBase
    {
        public CollapseAction(ICommandServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }

        public CollapseAction(MetadataCommandArgsResolver resolver)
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

            if (args.TunableCollapseDelegate != null)
            {
                args.TunableCollapseDelegate(item, false);
            }
        }
    } // CollapseAction {Class}
} // LORVIVIO.Metadata.Commands {Namespace}
