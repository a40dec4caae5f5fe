// Stand-in for the DevExpress dashboard model's export settings of one format.
namespace DevExpress.DashboardCommon
{
    public interface IDashboardExportOptions
    {
    }
}
