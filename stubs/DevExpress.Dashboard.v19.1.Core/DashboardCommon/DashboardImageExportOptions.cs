// Stand-in for the DevExpress dashboard model's image export settings.
namespace DevExpress.DashboardCommon
{
    public class DashboardImageExportOptions : IDashboardExportOptions
    {
    }
}
