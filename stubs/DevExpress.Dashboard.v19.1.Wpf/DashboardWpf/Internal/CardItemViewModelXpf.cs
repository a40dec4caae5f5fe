// Stand-in for the DevExpress WPF dashboard's view model of a card item.
namespace DevExpress.DashboardWpf.Internal
{
    public class CardItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public CardItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
