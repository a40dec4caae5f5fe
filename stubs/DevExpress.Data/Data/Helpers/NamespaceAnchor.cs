// Stand-in for the DevExpress.Data.Helpers namespace, which this tree imports but takes no type from.
namespace DevExpress.Data.Helpers
{
    internal static class NamespaceAnchor
    {
    }
}
