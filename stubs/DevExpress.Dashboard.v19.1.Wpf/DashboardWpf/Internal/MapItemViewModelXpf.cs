// Stand-in for the DevExpress WPF dashboard's view model of a map item.
namespace DevExpress.DashboardWpf.Internal
{
    public class MapItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public MapItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
