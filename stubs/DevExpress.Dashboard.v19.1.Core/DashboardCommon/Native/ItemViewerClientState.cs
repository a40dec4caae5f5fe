// Stand-in for the DevExpress dashboard's on-screen state of one item.
namespace DevExpress.DashboardCommon.Native
{
    public class ItemViewerClientState
    {
    }
}
