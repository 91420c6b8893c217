using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LORVIVIO.Editor.Controls.Helpers;
using LORVIVIO.Editor.View;
using LORVIVIO.Metadata.Model.Definitions.Members;
using LORVIVIO.Metadata.Model.Tunables;
using LORVIVIO.Metadata.ViewModel.Tunables;

namespace LORVIVIO.Metadata.View
{
    /// <summary>
    /// When implemented allows an object to select a <see cref="DataTemplate" /> based on custom logic.
    /// </summary>
    public class TypeColumnCellTemplateSelector : DataTemplateSelector
    {
        #region Fields
        /// <summary>
        /// The data template used for basic types.
        /// </summary>
        private static DataTemplate _template;

        /// <summary>
        /// The data template used for numeric types.
        /// </summary>
        private static DataTemplate _numericTemplate;
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Initializes static members of the <see cref="TypeColumnCellTemplateSelector"/> class.
        /// </summary>
        static TypeColumnCellTemplateSelector()
        {
            // Both templates are built once and shared by every row, so any change to them affects
            // all type cells at once.
            _template = CreateNormalTemplate();
            _numericTemplate = CreateNumericTemplate();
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
            // Rows that are not tree nodes get an empty template instead of null, so the cell
            // renders nothing rather than falling back to a default presenter.
            VirtualisedTreeNode node = item as VirtualisedTreeNode;
            if (node == null)
            {
                return new DataTemplate();
            }

            // A node whose item is not a tunable view model also gets an empty template, leaving
            // its type cell blank.
            ITunableViewModel tunableVM = node.Item as ITunableViewModel;
            if (tunableVM == null)
            {
                return new DataTemplate();
            }

            // A model that is not an ITunable skips the range check and falls through to the plain
            // template.
            ITunable tunable = tunableVM.Model as ITunable;
            if (tunable != null)
            {
                // Any member that carries a range counts as numeric here, whatever its actual
                // value type.
                IHasRange rangedMember = tunable.Member as IHasRange;
                if (rangedMember != null)
                {
                    return _numericTemplate;
                }
            }

            return _template;
        }

        /// <summary>
        /// The method used to creating the template for when the selected item doesn't have a custom
        /// type cell template.
        /// </summary>
        /// <returns>
        /// The newly created template.
        /// </returns>
        private static DataTemplate CreateNormalTemplate()
        {
            // Used for every tunable whose member has no range.
            FrameworkElementFactory textBlockFactory =
                new FrameworkElementFactory(typeof(TextBlock));
            Binding binding = new Binding("Item.TypeValue");
            // Only this template sets PropertyChanged; with a one-way Text binding the trigger has
            // no effect, so the two templates render the same.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            textBlockFactory.SetBinding(TextBlock.TextProperty, binding);
            // The top margin of 5 pushes the text down to line up with the editors in the value
            // column.
            textBlockFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 5, 0, 0));
            return new DataTemplate { VisualTree = textBlockFactory };
        }

        /// <summary>
        /// The method used to creating the template for when the selected item doesn't have a custom
        /// numeric type cell template.
        /// </summary>
        /// <returns>
        /// The newly created template.
        /// </returns>
        private static DataTemplate CreateNumericTemplate()
        {
            // Identical to the normal template except for the update trigger, so ranged members
            // currently look the same as others.
            FrameworkElementFactory textBlockFactory =
                new FrameworkElementFactory(typeof(TextBlock));
            Binding binding = new Binding("Item.TypeValue");
            textBlockFactory.SetBinding(TextBlock.TextProperty, binding);
            textBlockFactory.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 5, 0, 0));
            return new DataTemplate { VisualTree = textBlockFactory };
        }
        #endregion // Methods
    } // LORVIVIO.Metadata.View.TypeColumnCellTemplateSelector {Class}
} // LORVIVIO.Metadata.View {Namespace}
