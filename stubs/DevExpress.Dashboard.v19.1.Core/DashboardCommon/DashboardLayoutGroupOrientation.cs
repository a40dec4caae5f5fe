// Stand-in for the DevExpress dashboard model's DashboardLayoutGroupOrientation values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardLayoutGroupOrientation
    {
        Horizontal,
        Vertical
    }
}
