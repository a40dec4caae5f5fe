// Stand-in for the DevExpress dashboard model's Excel export settings.
namespace DevExpress.DashboardCommon
{
    public class DashboardExcelExportOptions : IDashboardExportOptions
    {
    }
}
