// Stand-in for the DevExpress dashboard model's DashboardExportPageLayout values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardExportPageLayout
    {
        Portrait,
        Landscape
    }
}
