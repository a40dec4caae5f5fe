// Stand-in for the DevExpress WPF dashboard's view model of a gauge item.
namespace DevExpress.DashboardWpf.Internal
{
    public class GaugeItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public GaugeItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
