using CefSharp;

namespace EvraTo.Framework.Common.Chromium
{
    /// <summary>
    /// The download handler the framework's embedded browsers are given; callers only assign it.
    /// </summary>
    public class DownloadHandler : IDownloadHandler
    {
    }
}
