// Stand-in for Prism's IRegionManager: registers views with named regions and navigates them.
using System;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Manages named regions.
    /// </summary>
    public interface IRegionManager
    {
        /// <summary>
        /// The regions known so far.
        /// </summary>
        IRegionCollection Regions { get; }

        /// <summary>
        /// Makes <paramref name="viewType"/> available in the region named <paramref name="regionName"/>.
        /// </summary>
        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);

        /// <summary>
        /// Shows the view named <paramref name="source"/> in the region.
        /// </summary>
        void RequestNavigate(string regionName, string source);

        /// <summary>
        /// Shows the view named <paramref name="source"/> in the region, passing <paramref name="navigationParameters"/>.
        /// </summary>
        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }
}
