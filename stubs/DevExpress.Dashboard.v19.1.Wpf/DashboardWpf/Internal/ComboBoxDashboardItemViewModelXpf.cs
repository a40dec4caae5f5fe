// Stand-in for the DevExpress WPF dashboard's view model of a combo box filter item.
namespace DevExpress.DashboardWpf.Internal
{
    public class ComboBoxDashboardItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public ComboBoxDashboardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
