// Stand-in for the DevExpress WPF dashboard's view model of a tab container: which page is selected.
namespace DevExpress.DashboardWpf.Internal
{
    public class TabContainerViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public TabContainerViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }

        public override bool IsGroup
        {
            get { return true; }
        }

        public string SelectedTabPage { get; private set; }

        public override void SetSelectedTabPage(string tabPageName, bool isSelected)
        {
            if (isSelected)
                SelectedTabPage = tabPageName;
            else if (SelectedTabPage == tabPageName)
                SelectedTabPage = null;
        }
    }
}
