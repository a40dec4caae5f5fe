// Stand-in for the DevExpress dashboard model's TreemapExportSizeMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum TreemapExportSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}
