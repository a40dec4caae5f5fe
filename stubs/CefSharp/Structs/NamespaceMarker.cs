// Stand-in for CefSharp's CefSharp.Structs namespace: the tree names it in usings only, so it holds no public type.
namespace CefSharp.Structs
{
    internal static class NamespaceMarker
    {
    }
}
