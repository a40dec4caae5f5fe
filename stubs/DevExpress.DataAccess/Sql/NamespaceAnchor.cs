// Stand-in for the DevExpress.DataAccess.Sql namespace, which this tree imports but takes no type from.
namespace DevExpress.DataAccess.Sql
{
    internal static class NamespaceAnchor
    {
    }
}
