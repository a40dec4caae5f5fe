// Stand-in for Spire.PDF's Spire.Pdf.Bookmarks namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Bookmarks
{
    internal static class NamespaceMarker
    {
    }
}
