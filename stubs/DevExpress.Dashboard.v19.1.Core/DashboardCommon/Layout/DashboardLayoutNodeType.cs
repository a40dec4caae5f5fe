// Stand-in for the DevExpress dashboard layout node kinds.
namespace DevExpress.DashboardCommon.Layout
{
    public enum DashboardLayoutNodeType
    {
        Element,
        LayoutGroup
    }
}
