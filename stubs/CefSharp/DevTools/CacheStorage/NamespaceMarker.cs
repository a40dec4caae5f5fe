// Stand-in for CefSharp's CefSharp.DevTools.CacheStorage namespace: the tree names it in usings only, so it holds no public type.
namespace CefSharp.DevTools.CacheStorage
{
    internal static class NamespaceMarker
    {
    }
}
