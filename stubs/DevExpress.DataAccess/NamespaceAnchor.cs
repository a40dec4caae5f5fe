// Stand-in for the DevExpress.DataAccess namespace, which this tree imports but takes no type from.
namespace DevExpress.DataAccess
{
    internal static class NamespaceAnchor
    {
    }
}
