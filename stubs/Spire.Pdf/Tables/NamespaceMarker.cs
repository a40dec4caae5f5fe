// Stand-in for Spire.PDF's Spire.Pdf.Tables namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Tables
{
    internal static class NamespaceMarker
    {
    }
}
