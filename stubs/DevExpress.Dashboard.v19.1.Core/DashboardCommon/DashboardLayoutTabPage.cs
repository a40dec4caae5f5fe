// Stand-in for the DevExpress dashboard model's layout node of a tab page.
namespace DevExpress.DashboardCommon
{
    public class DashboardLayoutTabPage : DashboardLayoutGroup
    {
    }
}
