// Stand-in for the DevExpress dashboard model's tab container.
namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// Keeps a tab page collection owned by this container.
    /// </summary>
    public class TabContainerDashboardItem : DashboardItem
    {
        private readonly DashboardTabPageCollection _tabPages;

        public TabContainerDashboardItem()
        {
            _tabPages = new DashboardTabPageCollection(this);
        }

        public DashboardTabPageCollection TabPages
        {
            get { return _tabPages; }
        }
    }
}
