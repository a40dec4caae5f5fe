// Stand-in for the DevExpress dashboard model's tab page.
namespace DevExpress.DashboardCommon
{
    public class DashboardTabPage : DashboardItem
    {
        public bool ShowItemAsTabPage { get; set; }

        /// <summary>
        /// The container the page was added to.
        /// </summary>
        public TabContainerDashboardItem TabContainer { get; internal set; }
    }
}
