// Stand-in for the DevExpress dashboard viewer as the model side sees it.
namespace DevExpress.DashboardCommon.Native
{
    public interface IDashboardControl
    {
        Dashboard Dashboard { get; }

        DashboardPdfExportOptions PdfExportOptions { get; }
    }
}
