// Stand-in for the DevExpress dashboard model's RangeFilterExportSizeMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum RangeFilterExportSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}
