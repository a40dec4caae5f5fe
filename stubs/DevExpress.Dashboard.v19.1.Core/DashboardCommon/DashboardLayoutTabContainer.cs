// Stand-in for the DevExpress dashboard model's layout node of a tab container.
namespace DevExpress.DashboardCommon
{
    public class DashboardLayoutTabContainer : DashboardLayoutGroup
    {
    }
}
