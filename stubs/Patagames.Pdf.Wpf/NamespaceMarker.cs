// Stand-in for Patagames' Patagames.Pdf namespace: the tree names it in usings only, so it holds no public type.
namespace Patagames.Pdf
{
    internal static class NamespaceMarker
    {
    }
}
