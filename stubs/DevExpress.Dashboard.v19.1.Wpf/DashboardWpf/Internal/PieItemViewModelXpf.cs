// Stand-in for the DevExpress WPF dashboard's view model of a pie item.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class PieItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public PieItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName, DashboardItem dashboardItem)
            : base(dashboardViewModel, dashboardItemName)
        {
            Item = dashboardItem;
        }

        public DashboardItem Item { get; private set; }
    }
}
