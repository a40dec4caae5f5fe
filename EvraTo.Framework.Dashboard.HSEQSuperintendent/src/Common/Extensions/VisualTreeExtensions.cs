/*
 * A generic extension method that returns the nearest visual-tree ancestor of a given type, using
 * the same upward walk that DashboardHelper performs for Dashboard only.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Extensions
{
    using System.Windows;
    using System.Windows.Media;

    public static class VisualTreeExtensions
    {
        public static TAncestor GetAncestorByType<TAncestor>(this DependencyObject dObj)
            where TAncestor : DependencyObject
        {
            if (dObj == null)
            {
                return null;
            }

            // The search starts at the parent, so dObj itself is never returned even when it is a
            // TAncestor. The result is null when dObj is null or when the root is reached without
            // a match.
            var parent = VisualTreeHelper.GetParent(dObj);

            TAncestor result = null;
            var found = false;

            while (parent != null && !found)
            {
                result = parent as TAncestor;
                found = result != null;

                if (!found)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

            return result;
        }
    }
}
