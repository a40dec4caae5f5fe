// Stand-in for the DevExpress WPF dashboard's view model of a tab page.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf.Internal
{
    public class TabPageViewModelXpf : BaseDashboardItemViewModelXpf
    {
        public TabPageViewModelXpf(IBaseDashboardViewModel dashboardViewModel, string dashboardItemName)
            : base(dashboardViewModel, dashboardItemName)
        {
        }

        public override bool IsGroup
        {
            get { return true; }
        }

        /// <summary>
        /// True when the page is set to show its only item as the page itself.
        /// </summary>
        public override bool ShowChildItemAsParent
        {
            get
            {
                DashboardTabPage page = DashboardItem as DashboardTabPage;
                return page != null && page.ShowItemAsTabPage;
            }
        }
    }
}
