// Stand-in for the DevExpress.Dashboard.Printing namespace, which this tree imports but takes no type from.
namespace DevExpress.Dashboard.Printing
{
    internal static class NamespaceAnchor
    {
    }
}
