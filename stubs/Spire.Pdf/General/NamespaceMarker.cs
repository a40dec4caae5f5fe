// Stand-in for Spire.PDF's Spire.Pdf.General namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.General
{
    internal static class NamespaceMarker
    {
    }
}
