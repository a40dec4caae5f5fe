// Stand-in for the DevExpress.Dashboard.Model namespace, which this tree imports but takes no type from.
namespace DevExpress.Dashboard.Model
{
    internal static class NamespaceAnchor
    {
    }
}
