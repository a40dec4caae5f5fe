// Stand-in for the DevExpress WPF dashboard's view model of an item group.
namespace DevExpress.DashboardWpf.Internal
{
    public class GroupViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public GroupViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }

        public override bool IsGroup
        {
            get { return true; }
        }
    }
}
