// Stand-in for the DevExpress.Dashboard.Wpf.Native namespace, which this tree imports but takes no type from.
namespace DevExpress.Dashboard.Wpf.Native
{
    internal static class NamespaceAnchor
    {
    }
}
