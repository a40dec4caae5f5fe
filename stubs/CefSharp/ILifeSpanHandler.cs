// Stand-in for CefSharp's ILifeSpanHandler: the handler a browser asks about pop-ups and closing; the tree only assigns its own implementations.
namespace CefSharp
{
    public interface ILifeSpanHandler
    {
    }
}
