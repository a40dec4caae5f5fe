// Stand-in for Spire.PDF's Spire.Pdf.Exporting.XPS.Schema namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Exporting.XPS.Schema
{
    internal static class NamespaceMarker
    {
    }
}
