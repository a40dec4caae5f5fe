// Stand-in for the DevExpress WPF dashboard's view model of a tree view filter item.
namespace DevExpress.DashboardWpf.Internal
{
    public class TreeViewDashboardItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public TreeViewDashboardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
