// Stand-in for the DevExpress WPF dashboard's view model of a image item.
namespace DevExpress.DashboardWpf.Internal
{
    public class ImageItemViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public ImageItemViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }
    }
}
