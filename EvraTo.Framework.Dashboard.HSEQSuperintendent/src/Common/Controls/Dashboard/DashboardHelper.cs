/*
 * Extension method that walks up the WPF visual tree from a child to the nearest Dashboard
 * ancestor, and returns null when the child is null or no Dashboard encloses it.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Common.Controls.Dashboard
{
    using System.Windows;
    using System.Windows.Media;

    public static class DashboardHelper
    {
        public static Dashboard GetDashboard(this DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            // The search starts at the parent, so a child that is itself a Dashboard is not
            // returned.
            DependencyObject parent = VisualTreeHelper.GetParent(child);

            Dashboard foundDashboard = null;
            bool found = false;
            // Stops at the first match, or when GetParent returns null at the root of the tree.
            while (parent != null && !found)
            {
                foundDashboard = parent as Dashboard;
                found = foundDashboard != null;

                if (!found)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

            return foundDashboard;
        }
    }
}
