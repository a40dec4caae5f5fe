// Stand-in for Prism's IRegionCollection: the regions a region manager knows, by name.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The regions of a region manager.
    /// </summary>
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        /// <summary>
        /// The region named <paramref name="regionName"/>.
        /// </summary>
        IRegion this[string regionName] { get; }

        /// <summary>
        /// Whether a region with that name exists.
        /// </summary>
        bool ContainsRegionWithName(string regionName);

        /// <summary>
        /// Removes the region named <paramref name="regionName"/>.
        /// </summary>
        bool Remove(string regionName);
    }
}
