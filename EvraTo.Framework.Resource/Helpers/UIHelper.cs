using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Walks the visual tree of a view.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Finds the nearest ancestor of the given type (and name, when one is given), the element
        /// itself included; null when there is none. Content elements (text runs) are left through
        /// their logical parent.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject element, string name = null)
            where T : DependencyObject
        {
            DependencyObject current = element;
            while (current != null)
            {
                if (current is T found && (name == null || (found as FrameworkElement)?.Name == name))
                {
                    return found;
                }

                current = current is Visual || current is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
            }

            return null;
        }
    }
}
