/*
 * Retypes the selected pointer tunables to the structure picked from the change-pointer-type list.
 * The base class unwraps the MultiCommandParameter into that structure and uses null when no
 * parameter arrives. Execute calls ChangePointerType on the model of each selected
 * PointerTunableViewModel inside one UndoRedoBatch, skipping other view models.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using System.Windows;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// <see cref="MetadataCommands.ChangePointerType"/> Command logic.
    /// </summary>
    public sealed class ChangePointerTypeAction : MetadataMultiCommandActionBase<Model.Definitions.IStructure>
    {
        public ChangePointerTypeAction(MetadataCommandArgsResolver resolver)
            : base(resolver)
        {
        }

        /// <summary>
        /// Always enabled; Execute retypes the selected pointer view models and skips any other
        /// selected item.
        /// </summary>
        protected override bool CanExecute(
            MetadataCommandArgs args, Model.Definitions.IStructure structure)
        {
            return true;
        }

        protected override void Execute(
            MetadataCommandArgs args, Model.Definitions.IStructure structure)
        {
            using (UndoRedoBatch undoRedo = new UndoRedoBatch(args.UndoEngine))
            {
                foreach (ITunableViewModel item in args.SelectedTunables)
                {
                    var pointer = item as PointerTunableViewModel;
                    if (pointer != null)
                    {
                        // The structure may be null, as for the list's NULL entry, which carries
                        // no parameter.
                        pointer.Model.ChangePointerType(structure);
                    }
                }
            }
        }
    }
}
