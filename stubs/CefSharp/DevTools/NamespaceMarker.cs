// Stand-in for CefSharp's CefSharp.DevTools namespace: the tree names it in usings only, so it holds no public type.
namespace CefSharp.DevTools
{
    internal static class NamespaceMarker
    {
    }
}
