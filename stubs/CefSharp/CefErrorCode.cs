// Stand-in for CefSharp's CefErrorCode: why a load failed; the tree tells an aborted load from the rest.
namespace CefSharp
{
    public enum CefErrorCode
    {
        None = 0,
        Failed = -2,
        Aborted = -3
    }
}
