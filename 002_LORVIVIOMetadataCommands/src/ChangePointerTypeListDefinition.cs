/*
 * Builds the list of structures that a pointer tunable can be switched to, bound to the
 * ChangePointerType routed command. CreateItemsFromPointer clears the list. For a pointer whose
 * member can be derived, it then adds an optional NULL entry followed by the referenced structure
 * and all its descendants. Each entry's parameter is its structure, or null for NULL. A null
 * pointer, or one whose member cannot be derived, gets an empty list.
 */
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model.Definitions;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.Model;
using System;
using System.Collections.Generic;
using System.Windows;

namespace LORVIVIO.Metadata.Commands
{
    public sealed class ChangePointerTypeListDefinition : MultiCommand
    {
        #region Constructor(s)
        public ChangePointerTypeListDefinition()
            : base()
        {
        }
        #endregion // Constructor(s)

        #region MultiCommand Overrides
        public override SolvitraRoutedCommand Command
        {
            get
            {

                return MetadataCommands.ChangePointerType;
            }
        }

        public override string Name
        {
            get
            {
                return "Change Pointer Type List";
            }
        }
        #endregion // MultiCommand Overrides

        #region
        /// <summary>
        /// Called with the current pointer before the list is shown; every call starts from an
        /// empty Items collection.
        /// </summary>
        public void CreateItemsFromPointer(PointerTunable pointer)
        {
            if (Items.Count > 0)
            {
                Items.Clear();
            }

            if (pointer == null || !pointer.PointerMember.CanBeDerivedType)
            {
                return;
            }
            // A pointer held directly in an array gets no NULL entry; anywhere else NULL comes
            // first, so root A with child B gives NULL, A, B.
            if (!(pointer.Parent is ArrayTunable))
            {
                Items.Add(new ChangeTypeItemListItem(this, "NULL"));
            }

            var structure = pointer.PointerMember.ReferencedStructure;
            var descendants = GetSelfAndAllDescendants(structure);
            foreach (var descendant in descendants)
            {
                var item = new ChangeTypeItemListItem(this, descendant);
                Items.Add(item);
            }
        }

        /// <summary>
        /// Eager pre-order walk: the root first, then each descendant's subtree appended in turn; a
        /// null root gives an empty list.
        /// </summary>
        private static List<Model.Definitions.IStructure>
            GetSelfAndAllDescendants(Model.Definitions.IStructure root)
        {
            List<Model.Definitions.IStructure> list = new List<Model.Definitions.IStructure>();
            if (root == null)
            {
                return list;
            }
            list.Add(root);

            foreach (var descendant in root.ImmediateDescendants)
            {
                list.AddRange(GetSelfAndAllDescendants(descendant));
            }
            return list;
        }
        #endregion

        #region
        private class ChangeTypeItemListItem : MultiCommandItem<Model.Definitions.IStructure>
        {
            #region Constructor(s)
            public ChangeTypeItemListItem(
                MultiCommand definition, Model.Definitions.IStructure parameter)
                : base(definition, parameter.ShortDataType, parameter)
            {
            }

            public ChangeTypeItemListItem(
                MultiCommand definition, string text)
                : base(definition, text, null)
            {
            }
            #endregion // Constructor(s)

            #region Overrides
            /// <summary>
            /// Entries carry no description text.
            /// </summary>
            public override string Description
            {
                get { return null; }
            }
            #endregion
        } // ChangeTypeItemListItem
        #endregion
    }
}
