// Stand-in for the DevExpress.DashboardCommon.Native.DashboardRestfulService namespace, which this tree imports but takes no type from.
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService
{
    internal static class NamespaceAnchor
    {
    }
}
