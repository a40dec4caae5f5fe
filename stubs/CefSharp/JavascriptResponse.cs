// Stand-in for CefSharp's JavascriptResponse: the outcome of evaluating a script.
namespace CefSharp
{
    public class JavascriptResponse
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public object Result { get; set; }
    }
}
