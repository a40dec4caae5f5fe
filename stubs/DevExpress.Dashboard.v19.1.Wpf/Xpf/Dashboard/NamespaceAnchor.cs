// Stand-in for the DevExpress.Xpf.Dashboard namespace, which this tree imports but takes no type from.
namespace DevExpress.Xpf.Dashboard
{
    internal static class NamespaceAnchor
    {
    }
}
