// Stand-in for CefSharp's IBrowser: the browser behind a control, as this tree uses it.
namespace CefSharp
{
    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }
}
