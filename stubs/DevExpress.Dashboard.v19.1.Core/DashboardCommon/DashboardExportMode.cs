// Stand-in for the DevExpress dashboard model's DashboardExportMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardExportMode
    {
        EntireDashboard,
        SingleItem
    }
}
