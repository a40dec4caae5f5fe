// Stand-in for the DevExpress dashboard model's MapExportSizeMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum MapExportSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}
