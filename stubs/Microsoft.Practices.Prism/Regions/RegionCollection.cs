// Stand-in for Prism's region collection: regions by name, created on first use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// The regions of one region manager; asking for an unknown name creates the region.
    /// </summary>
    public class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();
        private readonly Func<string, IRegion> _createRegion;

        /// <summary>
        /// Creates a collection whose new regions <paramref name="createRegion"/> makes from their name.
        /// </summary>
        public RegionCollection(Func<string, IRegion> createRegion)
        {
            _createRegion = createRegion;
        }

        /// <inheritdoc />
        public IRegion this[string regionName]
        {
            get
            {
                if (!_regions.TryGetValue(regionName, out var region))
                {
                    region = _createRegion(regionName);
                    _regions[regionName] = region;
                }

                return region;
            }
        }

        /// <inheritdoc />
        public bool ContainsRegionWithName(string regionName)
        {
            return _regions.ContainsKey(regionName);
        }

        /// <inheritdoc />
        public bool Remove(string regionName)
        {
            return _regions.Remove(regionName);
        }

        /// <inheritdoc />
        public IEnumerator<IRegion> GetEnumerator()
        {
            return _regions.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
