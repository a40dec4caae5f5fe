// Stand-in for the DevExpress dashboard model's DashboardExportFormat values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardExportFormat
    {
        PDF,
        Image,
        Excel
    }
}
