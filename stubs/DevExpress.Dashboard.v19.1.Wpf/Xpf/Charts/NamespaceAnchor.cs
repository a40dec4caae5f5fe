// Stand-in for the DevExpress.Xpf.Charts namespace, which this tree imports but takes no type from.
namespace DevExpress.Xpf.Charts
{
    internal static class NamespaceAnchor
    {
    }
}
