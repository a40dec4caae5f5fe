// Stand-in for Spire.PDF's Spire.Pdf.Conversion namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Conversion
{
    internal static class NamespaceMarker
    {
    }
}
