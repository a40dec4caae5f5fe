// Stand-in for the DevExpress.DataAccess.ObjectBinding namespace, which this tree imports but takes no type from.
namespace DevExpress.DataAccess.ObjectBinding
{
    internal static class NamespaceAnchor
    {
    }
}
