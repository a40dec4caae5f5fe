// Stand-in for Spire.PDF's Spire.Pdf.Fields namespace: the tree names it in usings only, so it holds no public type.
namespace Spire.Pdf.Fields
{
    internal static class NamespaceMarker
    {
    }
}
