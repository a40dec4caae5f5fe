using CefSharp;

namespace EvraTo.Framework.Common.Chromium
{
    /// <summary>
    /// The request handler factory the framework's embedded browsers are given, so that the pages
    /// they load are requested with the signed-in user's access token.
    /// </summary>
    public class CustomResourceRequestHandlerFactory : IResourceRequestHandlerFactory
    {
        /// <summary>
        /// Creates the factory for the access token the requests carry (null when there is none).
        /// </summary>
        public CustomResourceRequestHandlerFactory(string token)
        {
            Token = token;
        }

        /// <summary>
        /// Gets the access token the requests carry.
        /// </summary>
        public string Token { get; }
    }
}
