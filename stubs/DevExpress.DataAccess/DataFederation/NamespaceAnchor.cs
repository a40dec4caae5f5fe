// Stand-in for the DevExpress.DataAccess.DataFederation namespace, which this tree imports but takes no type from.
namespace DevExpress.DataAccess.DataFederation
{
    internal static class NamespaceAnchor
    {
    }
}
