// Stand-in for the DevExpress dashboard model's layout item: the place of one item.
namespace DevExpress.DashboardCommon
{
    public class DashboardLayoutItem : DashboardLayoutNode
    {
    }
}
