// Stand-in for the DevExpress WPF dashboard's view model of a bound image item.
namespace DevExpress.DashboardWpf.Internal
{
    public class BoundImageItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public BoundImageItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
