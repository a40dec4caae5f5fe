// Stand-in for the DevExpress WPF dashboard's view model of a date filter item.
namespace DevExpress.DashboardWpf.Internal
{
    public class DateFilterDashboardItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public DateFilterDashboardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
