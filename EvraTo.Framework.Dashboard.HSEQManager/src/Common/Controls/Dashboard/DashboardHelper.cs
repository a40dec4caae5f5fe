/*
 * Walks up the visual tree to find the closest enclosing Dashboard. It returns null for a null
 * input, or when the root is reached without a match.
 */
using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Dashboard
{
    public static class DashboardHelper
    {
        public static Dashboard GetDashboard(this DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            // The search starts at the parent, so an element that is itself a Dashboard is not
            // returned.
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            Dashboard parentDashboard = null;
            bool foundAncestor = false;
            while (parent != null && !foundAncestor)
            {
                parentDashboard = parent as Dashboard;
                // The loop stops on the first match, so nested dashboards resolve to the innermost
                // one.
                foundAncestor = parentDashboard != null;

                if (!foundAncestor)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }

            return parentDashboard;
        }
    }
}
