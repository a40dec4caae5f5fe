// Stand-in for the DevExpress.XtraPrinting.Native namespace, which this tree imports but takes no type from.
namespace DevExpress.XtraPrinting.Native
{
    internal static class NamespaceAnchor
    {
    }
}
