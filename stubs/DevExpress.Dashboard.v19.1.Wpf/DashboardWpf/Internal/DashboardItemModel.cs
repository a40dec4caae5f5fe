// Stand-in for the DevExpress WPF dashboard's item model: an item's kind and its dashboard item.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class DashboardItemModel
    {
        public DashboardItemModel(string itemType, DashboardItem dashboardItem)
        {
            ItemType = itemType;
            DashboardItem = dashboardItem;
        }

        /// <summary>
        /// The kind in capitals, e.g. "GRID", "CHART" or "TABPAGE".
        /// </summary>
        public string ItemType { get; private set; }

        public DashboardItem DashboardItem { get; private set; }
    }
}
