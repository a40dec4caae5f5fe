// Stand-in for the DevExpress dashboard model's ChartExportSizeMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum ChartExportSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}
