using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.ViewModel.Tunables;

namespace LORVIVIO.Metadata.View
{
    /// <summary>
    /// When implemented allows an object to select a <see cref="DataTemplate" /> based on custom logic.
    /// </summary>
    public class ValueColumnCellTemplateSelector : DataTemplateSelector
    {
        #region Fields
        /// <summary>
        /// The dictionary containing the templates that have been created for later use.
        /// </summary>
        private static Dictionary<Type, DataTemplate> _templates;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes static members of the <see cref="ValueColumnCellTemplateSelector"/> class.
        /// </summary>
        static ValueColumnCellTemplateSelector()
        {
            // Shared by every instance, so a template cached for a type is reused for all rows of
            // that type in every control.
            _templates = new Dictionary<Type, DataTemplate>();
        }
        #endregion // Constructors

        #region Methods
        /// <summary>
        /// When overridden in a derived class returns a <see cref="T:System.Windows.DataTemplate"/> based
        /// on custom logic.
        /// </summary>
        /// <param name="item">
        /// The data object for which to select the template.
        /// </param>
        /// <param name="container">
        /// The data-bound object.
        /// </param>
        /// <returns>
        /// Returns a <see cref="T:System.Windows.DataTemplate"/> or null. The default value is null.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Anything that is not a tree node gets an empty template, so the cell shows nothing.
            VirtualisedTreeNode node = item as VirtualisedTreeNode;
            if (node == null)
            {
                return new DataTemplate();
            }

            // Resources are looked up from the enclosing structure control, so editor templates
            // must be defined in or above it; the result may be null if no such ancestor exists,
            // and the editors looked up below then get an empty template.
            TunableStructureControl rootControl = GetRootControl(container);
            // Pointers are checked before the cached path because the template depends on whether
            // the pointer owns its object, not only on its type.
            PointerTunableViewModel pointerVM = node.Item as PointerTunableViewModel;
            if (pointerVM != null)
            {
                // The initial key is always overwritten by one of the two branches below.
                String key = "PointerValueEditor";
                if (pointerVM.OwnsObject)
                {
                    key = "OwnerPointerValueEditor";
                }
                else
                {
                    key = "LinkPointerValueEditor";
                }

                // Looked up on every call and never cached, because the choice varies per
                // instance; a missing resource yields an empty template.
                object templateResource = rootControl == null ? null : rootControl.TryFindResource(key);
                DataTemplate template = templateResource as DataTemplate;
                if (template == null)
                {
                    return new DataTemplate();
                }

                return template;
            }

            // If we have found a bitset tunable use the value type so that we use the correct template
            BitsetTunableViewModel bitsetVM = node.Item as BitsetTunableViewModel;
            // Bitsets choose between two editors by whether their size is indeterminate, so they
            // also bypass the per-type cache.
            if (bitsetVM != null)
            {
                String key = "BitsetValueEditor";
                // Compared with true so the flag's value decides the key explicitly; when false
                // the plain bitset editor is used.
                if (bitsetVM.HasIndeterminateSize == true)
                {
                    key = "BitsetIndeterminateValueEditor";
                }

                object templateResource = rootControl == null ? null : rootControl.TryFindResource(key);
                DataTemplate template = templateResource as DataTemplate;
                if (template == null)
                {
                    return new DataTemplate();
                }

                return template;
            }

            // If we have found a unsigned 32 tunable use the value type so that we use
            // the correct template
            Unsigned32TunableViewModel unsigned32 =
                node.Item as Unsigned32TunableViewModel;
            // Only unsigned 32 members marked as colours take the colour editor; others fall
            // through to the cached Unsigned32ValueEditor.
            if (unsigned32 != null && unsigned32.Model.Unsigned32Member.RepresentsColourValue)
            {
                String key = "Unsigned32ColourValueEditor";
                object templateResource = rootControl == null ? null : rootControl.TryFindResource(key);
                DataTemplate template = templateResource as DataTemplate;
                if (template == null)
                {
                    return new DataTemplate();
                }

                return template;
            }

            // If we have found a vector 3 tunable or Vec3v tunable use the Vector3
            // value type so that we use the correct template
            Vector3TunableViewModel vector3 =
                node.Item as Vector3TunableViewModel;
            // Vector 3 members marked as colours share the vector colour editor; unmarked ones
            // fall through to Vector3ValueEditor.
            if (vector3 != null && vector3.Model.Vector3Member.RepresentsColourValue)
            {
                String key = "VectorColourValueEditor";
                object templateResource = rootControl == null ? null : rootControl.TryFindResource(key);
                DataTemplate template = templateResource as DataTemplate;
                if (template == null)
                {
                    return new DataTemplate();
                }

                return template;
            }

            // Vec3V colours use the same editor key as Vector 3 colours.
            Vec3VTunableViewModel vector3v = node.Item as Vec3VTunableViewModel;
            if (vector3v != null && vector3v.Model.Vec3VMember.RepresentsColourValue)
            {
                String key = "VectorColourValueEditor";
                object templateResource = rootControl == null ? null : rootControl.TryFindResource(key);
                DataTemplate template = templateResource as DataTemplate;
                if (template == null)
                {
                    return new DataTemplate();
                }

                return template;
            }

            // Every other item goes through the per-type cache keyed by its exact runtime type.
            return CreateTemplate(node.Item.GetType(), rootControl);
        }

        /// <summary>
        /// Tries to retrieve or create a data template for the specified type on the specified control.
        /// </summary>
        /// <param name="type">
        /// The view model type to get the template for.
        /// </param>
        /// <param name="control">
        /// The control whose resources are searched for the template.
        /// </param>
        /// <returns>
        /// The data template for the specified type.
        /// </returns>
        private static DataTemplate CreateTemplate(Type type, TunableStructureControl control)
        {
            DataTemplate template = null;
            // A cached entry is returned before the control is checked, so a template cached from
            // one control is reused even when this call has no control.
            if (_templates.TryGetValue(type, out template))
            {
                return template;
            }

            // Without a control nothing can be looked up; the empty result is returned uncached so
            // a later call with a control can still fill the cache.
            if (control == null)
            {
                return new DataTemplate();
            }

            object templateResource = null;
            // Matching is on the exact type, so a subclass of any of these view models matches
            // none of them and gets an empty template.
            if (type == typeof(ArrayTunableViewModel))
            {
                templateResource = control.TryFindResource("ArrayValueEditor");
            }
            else if (type == typeof(MapTunableViewModel))
            {
                templateResource = control.TryFindResource("MapValueEditor");
            }
            else if (type == typeof(StructTunableViewModel))
            {
                templateResource = control.TryFindResource("StructValueEditor");
            }
            else if (type == typeof(BoolTunableViewModel))
            {
                templateResource = control.TryFindResource("BoolValueEditor");
            }
            else if (type == typeof(BoolVectorTunableViewModel))
            {
                templateResource = control.TryFindResource("BoolVectorValueEditor");
            }
            else if (type == typeof(BoolVTunableViewModel))
            {
                // The vector bool type shares the scalar bool editor.
                templateResource = control.TryFindResource("BoolValueEditor");
            }
            else if (type == typeof(CharTunableViewModel))
            {
                templateResource = control.TryFindResource("CharValueEditor");
            }
            else if (type == typeof(ColourTunableViewModel))
            {
                templateResource = control.TryFindResource("ColourValueEditor");
            }
            else if (type == typeof(DoubleTunableViewModel))
            {
                templateResource = control.TryFindResource("DoubleValueEditor");
            }
            else if (type == typeof(EnumTunableViewModel))
            {
                templateResource = control.TryFindResource("EnumValueEditor");
            }
            else if (type == typeof(Float16TunableViewModel))
            {
                templateResource = control.TryFindResource("Float16ValueEditor");
            }
            else if (type == typeof(FloatTunableViewModel))
            {
                templateResource = control.TryFindResource("FloatValueEditor");
            }
            else if (type == typeof(IntTunableViewModel))
            {
                templateResource = control.TryFindResource("IntValueEditor");
            }
            else if (type == typeof(PtrDiffTunableViewModel))
            {
                templateResource = control.TryFindResource("PtrDiffValueEditor");
            }
            else if (type == typeof(ScalarVTunableViewModel))
            {
                templateResource = control.TryFindResource("ScalarVValueEditor");
            }
            else if (type == typeof(ShortTunableViewModel))
            {
                templateResource = control.TryFindResource("ShortValueEditor");
            }
            else if (type == typeof(Signed16TunableViewModel))
            {
                templateResource = control.TryFindResource("Signed16ValueEditor");
            }
            else if (type == typeof(Signed32TunableViewModel))
            {
                templateResource = control.TryFindResource("Signed32ValueEditor");
            }
            else if (type == typeof(Signed64TunableViewModel))
            {
                templateResource = control.TryFindResource("Signed64ValueEditor");
            }
            else if (type == typeof(Signed8TunableViewModel))
            {
                templateResource = control.TryFindResource("Signed8ValueEditor");
            }
            else if (type == typeof(SizeTTunableViewModel))
            {
                templateResource = control.TryFindResource("SizeTValueEditor");
            }
            else if (type == typeof(StringTunableViewModel))
            {
                templateResource = control.TryFindResource("StringValueEditor");
            }
            else if (type == typeof(Unsigned16TunableViewModel))
            {
                templateResource = control.TryFindResource("Unsigned16ValueEditor");
            }
            else if (type == typeof(Unsigned32TunableViewModel))
            {
                templateResource = control.TryFindResource("Unsigned32ValueEditor");
            }
            else if (type == typeof(Unsigned64TunableViewModel))
            {
                templateResource = control.TryFindResource("Unsigned64ValueEditor");
            }
            else if (type == typeof(Unsigned8TunableViewModel))
            {
                templateResource = control.TryFindResource("Unsigned8ValueEditor");
            }
            else if (type == typeof(Vec2VTunableViewModel))
            {
                // Vec2V and Vector2 share one editor, as do the 3 and 4 component pairs below.
                templateResource = control.TryFindResource("Vector2ValueEditor");
            }
            else if (type == typeof(Vec3VTunableViewModel))
            {
                templateResource = control.TryFindResource("Vector3ValueEditor");
            }
            else if (type == typeof(Vec4VTunableViewModel))
            {
                templateResource = control.TryFindResource("Vector4ValueEditor");
            }
            else if (type == typeof(Vector2TunableViewModel))
            {
                templateResource = control.TryFindResource("Vector2ValueEditor");
            }
            else if (type == typeof(Vector3TunableViewModel))
            {
                templateResource = control.TryFindResource("Vector3ValueEditor");
            }
            else if (type == typeof(Vector4TunableViewModel))
            {
                templateResource = control.TryFindResource("Vector4ValueEditor");
            }
            else if (type == typeof(Mat33VTunableViewModel))
            {
                // Mat34V and Matrix34, and Mat44V and Matrix44, also share editors.
                templateResource = control.TryFindResource("Matrix33ValueEditor");
            }
            else if (type == typeof(Mat34VTunableViewModel))
            {
                templateResource = control.TryFindResource("Matrix34ValueEditor");
            }
            else if (type == typeof(Mat44VTunableViewModel))
            {
                templateResource = control.TryFindResource("Matrix44ValueEditor");
            }
            else if (type == typeof(Matrix34TunableViewModel))
            {
                templateResource = control.TryFindResource("Matrix34ValueEditor");
            }
            else if (type == typeof(Matrix44TunableViewModel))
            {
                templateResource = control.TryFindResource("Matrix44ValueEditor");
            }

            // An unknown type or a missing resource ends up as an empty template.
            template = templateResource as DataTemplate;
            if (template == null)
            {
                template = new DataTemplate();
            }

            // The empty fallback is cached too, so a resource that was missing the first time
            // stays missing for this type for the life of the process. Add would throw on a
            // duplicate key, which the TryGetValue check above prevents on a single thread.
            _templates.Add(type, template);
            return template;
        }

        /// <summary>
        /// Retrieves the tunable structure control that contains the specified container.
        /// </summary>
        /// <param name="container">
        /// The data-bound object.
        /// </param>
        /// <returns>
        /// The containing tunable structure control, if any.
        /// </returns>
        private static TunableStructureControl GetRootControl(DependencyObject container)
        {
            // Walks up the visual tree from the cell; the result may be null if the cell is not
            // inside a TunableStructureControl.
            return container.GetVisualAncestor<TunableStructureControl>();
        }
        #endregion // Methods
    } // LORVIVIO.Metadata.View.ValueColumnCellTemplateSelector {Class}
} // LORVIVIO.Metadata.View {Namespace}
