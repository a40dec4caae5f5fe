namespace EvraTo.Framework.Common.Helpers
{
    /// <summary>
    /// Scripts run in the embedded browsers.
    /// </summary>
    public static class CefSharpHelper
    {
        /// <summary>
        /// Gets the script that empties the page's session storage (run at logout, so that the next
        /// user starts without the previous user's web session).
        /// </summary>
        public static string CleanSessionStorage()
        {
            return "if (window.sessionStorage) { window.sessionStorage.clear(); }";
        }
    }
}
