using CefSharp;

namespace EvraTo.Framework.Common.Chromium
{
    /// <summary>
    /// The request handler factory the framework's embedded browsers are given: it carries the
    /// user's access token, which the browser's requests to the framework's own pages send along.
    /// </summary>
    public class CustomResourceRequestHandlerFactory : IResourceRequestHandlerFactory
    {
        public CustomResourceRequestHandlerFactory(string token)
        {
            Token = token;
        }

        /// <summary>
        /// The bearer token sent with each request; null when no user token exists.
        /// </summary>
        public string Token { get; }

        /// <summary>
        /// Gets the access token the browser's requests are sent with.
        /// </summary>
        public string AccessToken { get; }
    }
}
