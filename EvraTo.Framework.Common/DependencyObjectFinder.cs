using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Finds elements around a dependency object in the visual and logical trees.
    /// </summary>
    public static class DependencyObjectFinder
    {
        /// <summary>
        /// Walks up from the given object, through the visual tree where it is part of one and the
        /// logical tree otherwise, and returns the first window met, or null when there is none.
        /// The object itself counts, so a window returns itself.
        /// </summary>
        public static Window FindParentWindow(DependencyObject child)
        {
            DependencyObject current = child;
            while (current != null)
            {
                Window window = current as Window;
                if (window != null)
                {
                    return window;
                }

                DependencyObject parent = null;
                if (current is Visual || current is Visual3D)
                {
                    parent = VisualTreeHelper.GetParent(current);
                }
                current = parent ?? LogicalTreeHelper.GetParent(current);
            }
            return null;
        }
    }
}
