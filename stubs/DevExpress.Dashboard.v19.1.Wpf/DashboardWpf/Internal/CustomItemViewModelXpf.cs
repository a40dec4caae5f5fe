// Stand-in for the DevExpress WPF dashboard's view model of a custom item item.
namespace DevExpress.DashboardWpf.Internal
{
    public class CustomItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public CustomItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
