// Stand-in for the DevExpress dashboard export's request builder.
using System.Collections.Generic;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardExport
{
    /// <summary>
    /// Builds an export request by copying each argument into an ExportInfo. It prunes item names
    /// by walking each item's parent chain, stepping from a tab page to its tab container where the
    /// page has no parent container.
    /// </summary>
    public static class DashboardExportModelConfigurator
    {
        public static ExportInfo CreateExportInfo(Dashboard dashboard, string itemName, string title, ExtendedExportFormat format, DashboardExportMode mode, DashboardState state, ViewerState viewerState, IDashboardExportOptions options, object tag)
        {
            return new ExportInfo()
            {
                Dashboard = dashboard,
                ItemName = itemName,
                Title = title,
                Format = format,
                Mode = mode,
                State = state,
                ViewerState = viewerState,
                Options = options,
                Tag = tag
            };
        }

        /// <summary>
        /// Removes from the names every item that sits on the page, directly or inside a group or
        /// tab container of that page, and the pages of those containers.
        /// </summary>
        public static void RemoveInvisibleItems(List<string> itemNames, Dashboard dashboard, DashboardTabPage page)
        {
            List<DashboardItem> items = new List<DashboardItem>(dashboard.Items);
            items.AddRange(dashboard.TabPages);
            foreach (DashboardItem item in items)
            {
                if (item != page && IsInside(item, page))
                    itemNames.Remove(item.ComponentName);
            }
        }

        private static bool IsInside(DashboardItem item, DashboardItem container)
        {
            DashboardItem parent = item.ParentContainer ?? (item is DashboardTabPage ? ((DashboardTabPage)item).TabContainer : null);
            while (parent != null)
            {
                if (parent == container)
                    return true;
                DashboardTabPage parentPage = parent as DashboardTabPage;
                parent = parent.ParentContainer ?? (parentPage != null ? parentPage.TabContainer : null);
            }
            return false;
        }
    }
}
