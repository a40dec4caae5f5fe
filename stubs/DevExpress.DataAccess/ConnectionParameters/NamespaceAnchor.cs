// Stand-in for the DevExpress.DataAccess.ConnectionParameters namespace, which this tree imports but takes no type from.
namespace DevExpress.DataAccess.ConnectionParameters
{
    internal static class NamespaceAnchor
    {
    }
}
