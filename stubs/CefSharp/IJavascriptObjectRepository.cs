// Stand-in for CefSharp's IJavascriptObjectRepository: the objects a page's script may call, as this tree uses it.
namespace CefSharp
{
    public interface IJavascriptObjectRepository
    {
        bool HasBoundObjects { get; }

        void Register(string name, object objectToBind, bool isAsync = false, BindingOptions options = null);
    }
}
