// Stand-in for Prism's IRegion: a named place that shows one active view out of those it holds.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// A named area holding views.
    /// </summary>
    public interface IRegion
    {
        /// <summary>
        /// The region's name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The views created in the region.
        /// </summary>
        IEnumerable<object> Views { get; }

        /// <summary>
        /// The view shown now.
        /// </summary>
        object ActiveView { get; }

        /// <summary>
        /// The views active in the region: the view shown now, if any.
        /// </summary>
        IEnumerable<object> ActiveViews { get; }

        /// <summary>
        /// Navigates to the view named <paramref name="source"/>.
        /// </summary>
        void RequestNavigate(string source, NavigationParameters navigationParameters);
    }
}
