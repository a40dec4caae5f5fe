// Stand-in for the DevExpress.DashboardCommon.Printing namespace, which this tree imports but takes no type from.
namespace DevExpress.DashboardCommon.Printing
{
    internal static class NamespaceAnchor
    {
    }
}
