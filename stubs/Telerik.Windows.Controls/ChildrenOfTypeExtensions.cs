// Stand-in for Telerik UI for WPF's ChildrenOfTypeExtensions: finds descendants of a type in the visual tree.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public static class ChildrenOfTypeExtensions
    {
        public static IEnumerable<T> ChildrenOfType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            var found = new List<T>();
            Collect(element, found);
            return found;
        }

        public static T FindChildByType<T>(this DependencyObject element)
            where T : DependencyObject
        {
            foreach (T child in ChildrenOfType<T>(element))
            {
                return child;
            }

            return null;
        }

        private static void Collect<T>(DependencyObject element, List<T> found)
            where T : DependencyObject
        {
            if (element == null || !(element is Visual || element is System.Windows.Media.Media3D.Visual3D))
            {
                return;
            }

            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T match)
                {
                    found.Add(match);
                }

                Collect(child, found);
            }
        }
    }
}
