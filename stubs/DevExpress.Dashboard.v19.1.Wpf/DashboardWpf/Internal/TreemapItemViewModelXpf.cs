// Stand-in for the DevExpress WPF dashboard's view model of a treemap item.
namespace DevExpress.DashboardWpf.Internal
{
    public class TreemapItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public TreemapItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
