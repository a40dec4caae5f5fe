// Stand-in for CefSharp's CefSharp.DevTools.DOM namespace: the tree names it in usings only, so it holds no public type.
namespace CefSharp.DevTools.DOM
{
    internal static class NamespaceMarker
    {
    }
}
