using CefSharp;

namespace EvraTo.Framework.Common.Chromium
{
    /// <summary>
    /// The request handler factory the framework's embedded browsers are given: it carries the
    /// access token their requests are sent with.
    /// </summary>
    public class CustomResourceRequestHandlerFactory : IResourceRequestHandlerFactory
    {
        public CustomResourceRequestHandlerFactory(string accessToken)
        {
            AccessToken = accessToken;
        }

        /// <summary>
        /// Gets the access token the browser's requests are sent with.
        /// </summary>
        public string AccessToken { get; }
    }
}
