// Stand-in for the DevExpress dashboard's client-side export data of one item.
namespace DevExpress.DashboardCommon.Native
{
    public class ClientExportInfo
    {
    }
}
