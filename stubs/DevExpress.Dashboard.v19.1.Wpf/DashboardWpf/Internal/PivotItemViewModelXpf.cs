// Stand-in for the DevExpress WPF dashboard's view model of a pivot item.
namespace DevExpress.DashboardWpf.Internal
{
    public class PivotItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public PivotItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
