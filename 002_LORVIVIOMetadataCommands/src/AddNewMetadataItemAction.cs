/*
 * Adds a new child to the first selected tunable when its model is an IDynamicTunableParent whose
 * length is not fixed, and retypes the new element to the chosen structure when it is a pointer.
 * CanExecute and Execute both look only at the first selected tunable. Before adding, Execute
 * validates the chosen structure and, if there are errors, lists them in a message box and adds
 * nothing. The add, the pointer retype and the selection of the new row run inside one
 * UndoRedoBatch on args.UndoEngine. CreateDefinition hands back the definition given to the
 * constructor.
 */
using LORVIVIO.Editor;
using LORVIVIO.Editor.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.Model;
using System;
using System.Linq;
using System.Windows;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// <see cref="MetadataCommands.AddNewMetadataItem"/> Command logic.
    /// </summary>
    public class AddNewMetadataItemAction :
        ButtonAction<MetadataCommandArgs, Model.Definitions.IStructure>
    {
        /// <summary>
        /// Supplied by the caller and returned as-is from CreateDefinition; the action builds no
        /// definition of its own.
        /// </summary>
        private LORVIVIO.Editor.CommandDefinition _definition;
        public AddNewMetadataItemAction(MetadataCommandArgsResolver resolver, LORVIVIO.Editor.CommandDefinition definition)
            : base(new ParameterResolverDelegate<MetadataCommandArgs>(resolver.Invoke))
        {
            _definition = definition;
        }

        public override bool CanExecute(
            MetadataCommandArgs args, Model.Definitions.IStructure structure)
        {
            ITunableViewModel item = args.SelectedTunables.FirstOrDefault();
            if (item == null)
            {
                return false;
            }

            // The selected tunable itself is the container here, unlike the insert actions, which
            // use its parent; a fixed-length container cannot grow, so the command is disabled.
            IDynamicTunableParent parent = item.Model as IDynamicTunableParent;
            if (parent == null || parent.HasFixedLength)
            {
                return false;
            }

            return true;
        }

        public override void Execute(
            MetadataCommandArgs args, Model.Definitions.IStructure structure)
        {
            ITunableViewModel item = args.SelectedTunables.FirstOrDefault();
            if (item == null)
            {
                return;
            }

            // A null structure skips validation, so element types without a structure are added
            // with no check; Validate is passed true.
            ValidationResult validate = structure == null ? null : structure.Validate(true);
            if (validate != null && validate.HasErrors)
            {
                IMessageBoxService messageBox = this.GetService<IMessageBoxService>();
                string message = "Unable to add a new item of the type '{0}' as it has been defined incorrectly in the psc data, with the following errors:\n\n";
                message = String.Format(message, structure.DataType);
                // Each error becomes one bullet line: two errors give the header followed by two
                // "- message" lines.
                foreach (IValidationError error in validate.Errors)
                {
                    message = message + "- " + error.Message + "\n";
                }
                messageBox.ShowStandardErrorBox(message, null);
                return;
            }

            IDynamicTunableParent parent = item.Model as IDynamicTunableParent;
            if (parent == null)
            {
                return;
            }

            using (UndoRedoBatch undoRedo = new UndoRedoBatch(args.UndoEngine))
            {
                // Add the new item and change its pointer type if applicable.
                ITunable newTunable = parent.AddNewItem();
                PointerTunable pointer = newTunable as PointerTunable;
                if (pointer != null)
                {
                    pointer.ChangePointerType(structure);
                }

                if (args.TunableSelectionDelegate != null)
                {
                    // The selected item is the parent view model, so indexing it by the new model
                    // gives the new row's view model to select.
                    args.TunableSelectionDelegate(item[newTunable]);
                }
            }            
        }

        protected override LORVIVIO.Editor.CommandDefinition CreateDefinition(
            LORVIVIO.Editor.SolvitraRoutedCommand command)
        {
            return this._definition;
        }
    }
}
