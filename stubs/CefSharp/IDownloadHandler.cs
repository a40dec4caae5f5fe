// Stand-in for CefSharp's IDownloadHandler: the handler a browser asks about downloads; the tree only assigns its own implementations.
namespace CefSharp
{
    public interface IDownloadHandler
    {
    }
}
