// Stand-in for the DevExpress WPF dashboard's view model of a scatter chart item.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class ScatterChartItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public ScatterChartItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName, DashboardItem dashboardItem)
            : base(dashboardViewModel, dashboardItemName)
        {
            Item = dashboardItem;
        }

        public DashboardItem Item { get; private set; }
    }
}
