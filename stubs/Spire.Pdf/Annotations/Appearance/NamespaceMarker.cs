// Stand-in for Spire.PDF's Spire.Pdf.Annotations.Appearance namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Annotations.Appearance
{
    internal static class NamespaceMarker
    {
    }
}
