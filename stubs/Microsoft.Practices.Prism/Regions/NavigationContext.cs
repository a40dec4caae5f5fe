// Stand-in for Prism's region NavigationContext: what a navigation target is told.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Describes one navigation request.
    /// </summary>
    public class NavigationContext
    {
        /// <summary>
        /// Creates a context.
        /// </summary>
        public NavigationContext(IRegion region, Uri uri, NavigationParameters parameters)
        {
            Region = region;
            Uri = uri;
            Parameters = parameters ?? new NavigationParameters();
        }

        /// <summary>
        /// The region navigated.
        /// </summary>
        public IRegion Region { get; private set; }

        /// <summary>
        /// The requested source.
        /// </summary>
        public Uri Uri { get; private set; }

        /// <summary>
        /// The values passed with the request.
        /// </summary>
        public NavigationParameters Parameters { get; private set; }
    }
}
