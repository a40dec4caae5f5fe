// Stand-in for the DevExpress WPF dashboard's view model of a range filter item.
namespace DevExpress.DashboardWpf.Internal
{
    public class RangeItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public RangeItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
