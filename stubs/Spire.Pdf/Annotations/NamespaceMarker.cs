// Stand-in for Spire.PDF's Spire.Pdf.Annotations namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Annotations
{
    internal static class NamespaceMarker
    {
    }
}
