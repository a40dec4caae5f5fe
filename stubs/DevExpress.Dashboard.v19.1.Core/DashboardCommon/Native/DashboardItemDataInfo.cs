// Stand-in for the DevExpress dashboard's loaded data of one item.
namespace DevExpress.DashboardCommon.Native
{
    public class DashboardItemDataInfo
    {
    }
}
