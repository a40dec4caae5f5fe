// Stand-in for the DevExpress WPF core tree helpers.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>
        /// The first element under root (root included) with that name, searched through the
        /// logical and then the visual tree; null when there is none.
        /// </summary>
        public static FrameworkElement FindElementByName(DependencyObject root, string name)
        {
            if (root == null)
                return null;
            FrameworkElement element = root as FrameworkElement;
            if (element != null && element.Name == name)
                return element;
            foreach (object child in LogicalTreeHelper.GetChildren(root))
            {
                FrameworkElement found = FindElementByName(child as DependencyObject, name);
                if (found != null)
                    return found;
            }
            if (root is Visual)
            {
                int count = VisualTreeHelper.GetChildrenCount(root);
                for (int i = 0; i < count; i++)
                {
                    FrameworkElement found = FindElementByName(VisualTreeHelper.GetChild(root, i), name);
                    if (found != null)
                        return found;
                }
            }
            return null;
        }
    }
}
