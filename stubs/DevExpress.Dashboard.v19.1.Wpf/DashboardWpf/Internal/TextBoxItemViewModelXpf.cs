// Stand-in for the DevExpress WPF dashboard's view model of a text box item.
namespace DevExpress.DashboardWpf.Internal
{
    public class TextBoxItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public TextBoxItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
