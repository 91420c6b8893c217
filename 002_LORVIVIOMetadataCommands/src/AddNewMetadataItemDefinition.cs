/*
 * Builds the dynamic menu entries from which a new element type is picked for a growable tunable
 * container. CreateItems reads the container's ElementType. A pointer that can be derived yields
 * its referenced structure plus every descendant, a pointer that cannot be derived or a struct
 * member yields one structure, and any other member yields one text-only entry. Each entry is a
 * DefinitionItem whose CommandParameter is the chosen structure, or null for text-only entries.
 * The concrete definitions differ only in the routed command they pass to the base constructor.
 */
using LORVIVIO.Base.Extensions;
using LORVIVIO.Editor;
using LORVIVIO.Metadata.Model;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;
using LORVIVIO.Project.Commands;
using LORVIVIO.Project.Model;
using System.Collections.Generic;
using System.Windows;

namespace LORVIVIO.Metadata.Commands
{
    /// <summary>
    /// Shared by the add definition and both insert definitions; each subclass supplies only its
    /// routed command.
    /// </summary>
    public abstract class NewMetadataItemDefinitionBase 
        : DynamicMenuCommand
    {
        #region Constructor(s)
        protected NewMetadataItemDefinitionBase(SolvitraRoutedCommand command)
            : base(command)
        {

        }
        #endregion // Constructor(s)

        #region Private Methods
        /// <summary>
        /// Rebuilds Items from scratch on each call, so entries from an earlier selection never
        /// remain; a null parent leaves the menu empty.
        /// </summary>
        public void CreateItems(IDynamicTunableParent dynamicParent)
        {
            if (Items.Count > 0)
            {
                Items.Clear();
            }

            if (dynamicParent == null)
            {
                return;
            }

            IMember member = dynamicParent.ElementType;
            Model.Definitions.IStructure structure = null;
            PointerMember pointer = member as PointerMember;
            if (pointer != null)
            {
                structure = pointer.ReferencedStructure;
                // Only a derivable pointer lists subclasses; when its referenced structure is null
                // it adds nothing and the menu stays empty.
                if (pointer.CanBeDerivedType)
                {
                    if (structure != null)
                    {
                        // Entries come in depth-first pre-order: root A with children B and C,
                        // where B has child D, lists A, B, D, C.
                        foreach (Model.Definitions.IStructure descendant in GetSelfAndAllDescendants(structure))
                        {
                            Items.Add(new DefinitionItem(this, descendant));
                        }
                    }
                }
                else
                {
                    Items.Add(new DefinitionItem(this, structure));
                    return;
                }
            }
            else
            {
                StructMember structMember = member as StructMember;
                if (structMember != null)
                {
                    // A struct member whose referenced structure is null adds no entry.
                    structure = structMember.ReferencedStructure;
                    if (structure != null)
                    {
                        Items.Add(new DefinitionItem(this, structure));
                        return;
                    }
                }
                else
                {
                    // Any other member has no structure, so the entry shows only the type name and
                    // its CommandParameter stays null.
                    Items.Add(new DefinitionItem(this, member.TypeName));
                }
            }
        }

        /// <summary>
        /// Lazy recursive iterator: yields the root, then walks each immediate descendant's subtree
        /// in turn; a null root yields nothing.
        /// </summary>
        private static IEnumerable<Model.Definitions.IStructure> 
            GetSelfAndAllDescendants(Model.Definitions.IStructure root)
        {
            if (root != null)
            {
                yield return root;
                foreach (var descendant in root.ImmediateDescendants)
                {
                    foreach (var childDescendant in GetSelfAndAllDescendants(descendant))
                    {
                        yield return childDescendant;
                    }
                }
            }
        }
        #endregion // Private Methods

        #region Private Classes
        /// <summary>
        /// Menu entry pairing display text with an optional structure parameter and the definition
        /// that owns it.
        /// </summary>
        private class DefinitionItem : NotifyPropertyChangedBase, IDynamicMenuItem
        {
            #region Fields
            private Model.Definitions.IStructure _parameter;
            private DynamicMenuCommand _parent;
            private string _text;
            #endregion // Fields

            #region Constructor(s)
            public DefinitionItem(DynamicMenuCommand parent, string text)
            {
                _parent = parent;
                _text = text;
            }

            public DefinitionItem(DynamicMenuCommand parent, Model.Definitions.IStructure parameter)
            {
                _parameter = parameter;
                _parent = parent;
                // The display text is read from ShortDataType, so this constructor needs a
                // non-null structure.
                _text = parameter.ShortDataType;
            }
            #endregion // Constructor(s)

            #region IDynamicMenuItem Implementation
            /// <summary>
            /// The command parameter passed to selected command or the command it is associated with
            /// when this gets executed.
            /// </summary>
            public object CommandParameter
            {
                get { return _parameter; }
            }

            /// <summary>
            /// Parent definition used to get most of the meta data relating to this item.
            /// </summary>
            public DynamicMenuCommand ParentDefinition
            {
                get { return _parent; }
            }

            /// <summary>
            /// Gets the text to display.
            /// </summary>
            public string Text
            {
                get { return _text; }
                // Later updates go through SetProperty, whereas both constructors assign the field
                // directly.
                set { SetProperty(ref _text, value); }
            }

            #endregion // IDynamicMenuItem Implementation
        }
        #endregion // Private Classes
    } // NewMetadataItemDefinitionBase

    public sealed class AddNewMetadataItemDefinition : NewMetadataItemDefinitionBase
    {
         #region Constructor(s)
        public AddNewMetadataItemDefinition()
            : base(MetadataCommands.AddNewMetadataItem)
        {

        }
        #endregion // Constructor(s)
    } // AddNewMetadataItemDefinition
}
