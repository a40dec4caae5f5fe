// Stand-in for CefSharp's IResourceRequestHandlerFactory: the factory a browser asks for request handlers; the tree only assigns its own implementations.
namespace CefSharp
{
    public interface IResourceRequestHandlerFactory
    {
    }
}
