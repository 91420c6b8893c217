/*
 * Inserts a new sibling for the first selected tunable when that tunable's parent is an
 * IDynamicTunableParent whose length is not fixed. Execute finds the selected model's position
 * with IndexOf and passes that same index to InsertNewItem. It then retypes the new element when
 * it is a pointer and selects its view model through the parent view model. All of these edits run
 * inside one UndoRedoBatch on args.UndoEngine.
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
    /// <see cref="MetadataCommands.InsertNewMetadataItemAbove"/> Command logic.
    /// </summary>
    public class InsertNewMetadataItemAboveAction :
        ButtonAction<MetadataCommandArgs, Model.Definitions.IStructure>
    {
        /// <summary>
        /// Given by the caller and returned unchanged from CreateDefinition.
        /// </summary>
        private LORVIVIO.Editor.CommandDefinition _definition;
        public InsertNewMetadataItemAboveAction(MetadataCommandArgsResolver resolver, LORVIVIO.Editor.CommandDefinition definition)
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

            // The container checked is the selected tunable's parent, because the new item becomes
            // its sibling.
            IDynamicTunableParent parent = item.Model.Parent as IDynamicTunableParent;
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

            ITunable tunable = item.Model as ITunable;
            if (tunable == null)
            {
                return;
            }

            IDynamicTunableParent parent = tunable.Parent as IDynamicTunableParent;
            if (parent == null)
            {
                return;
            }

            // An index of -1 means the parent does not list this tunable, so nothing is inserted.
            int index = parent.IndexOf(tunable);
            if (index == -1)
            {
                return;
            }

            // The index passed is the selected tunable's own: for a selection at index 2 this
            // action passes 2, where the Below action passes 3.
            using (UndoRedoBatch undoRedo = new UndoRedoBatch(args.UndoEngine))
            {
                // Add the new item and change its pointer type if applicable.
                ITunable newTunable = parent.InsertNewItem(index);
                PointerTunable pointer = newTunable as PointerTunable;
                if (pointer != null)
                {
                    pointer.ChangePointerType(structure);
                }

                if (args.TunableSelectionDelegate != null && item.Parent != null)
                {
                    // The new tunable is a sibling, so its view model is looked up on the selected
                    // item's parent view model; without a parent view model nothing is selected.
                    args.TunableSelectionDelegate(item.Parent[newTunable]);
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
