// Stand-in for the DevExpress dashboard export's file formats.
namespace DevExpress.DashboardExport
{
    public enum ExtendedExportFormat
    {
        Pdf,
        Image,
        Excel
    }
}
