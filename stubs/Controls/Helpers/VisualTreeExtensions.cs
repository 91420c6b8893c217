// Stand-in for the general framework (LORVIVIO.Editor.Controls.Helpers): visual tree helpers.
using System.Windows;
using System.Windows.Media;

namespace LORVIVIO.Editor.Controls.Helpers
{
    /// <summary>
    /// Extension methods that walk the visual tree.
    /// </summary>
    public static class VisualTreeExtensions
    {
        #region Methods
        /// <summary>
        /// Gets the nearest ancestor of the given type in the visual (else logical) tree.
        /// </summary>
        public static T GetVisualAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            DependencyObject current = GetParent(element);
            while (current != null)
            {
                T match = current as T;
                if (match != null)
                {
                    return match;
                }

                current = GetParent(current);
            }

            return null;
        }

        /// <summary>
        /// Gets the visual parent of the element, falling back on its logical parent.
        /// </summary>
        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element == null)
            {
                return null;
            }

            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(element);
                if (parent != null)
                {
                    return parent;
                }
            }

            return LogicalTreeHelper.GetParent(element);
        }
        #endregion
    } // VisualTreeExtensions
} // LORVIVIO.Editor.Controls.Helpers
