// Stand-in for the DevExpress WPF dashboard's view model of a list box filter item.
namespace DevExpress.DashboardWpf.Internal
{
    public class ListBoxDashboardItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public ListBoxDashboardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
