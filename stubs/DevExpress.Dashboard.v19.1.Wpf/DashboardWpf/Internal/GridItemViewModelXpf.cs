// Stand-in for the DevExpress WPF dashboard's view model of a grid item.
namespace DevExpress.DashboardWpf.Internal
{
    public class GridItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public GridItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
