using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Implementations;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Builders
{
    /// <summary>
    /// Builds the cache behind a registered lookup.
    /// </summary>
    public class LookupCacheBuilder
    {
        /// <summary>
        /// Creates the cache for the given key, loading through the fetch function and expiring
        /// after the given hours.
        /// </summary>
        internal object GetDataImpl<T>(string cacheKey, Func<CancellationToken, Task<List<T>>> fetchFunc, double cacheDurationHours)
        {
            return new LookupCache<T>(cacheKey, fetchFunc, cacheDurationHours);
        }
    }
}
