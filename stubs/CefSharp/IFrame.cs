// Stand-in for CefSharp's IFrame: one frame of a page, as this tree uses it.
namespace CefSharp
{
    public interface IFrame
    {
        bool IsMain { get; }

        string Url { get; }

        void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank");
    }
}
