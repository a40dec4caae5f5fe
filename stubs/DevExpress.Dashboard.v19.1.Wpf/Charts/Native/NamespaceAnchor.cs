// Stand-in for the DevExpress.Charts.Native namespace, which this tree imports but takes no type from.
namespace DevExpress.Charts.Native
{
    internal static class NamespaceAnchor
    {
    }
}
