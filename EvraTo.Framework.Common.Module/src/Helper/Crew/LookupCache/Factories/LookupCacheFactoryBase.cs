/*
 * Holds lookup caches keyed by element type, API name and lookup name. A fetch function and
 * lifetime must be registered for a key before GetCache is called, and GetCache builds the cache
 * through LookupCacheBuilder on first request and reuses it afterwards. InvalidateCache drops a
 * cache so the next GetCache builds a fresh one from the same registration.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Builders;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Interfaces;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories
{ 
    public abstract partial class LookupCacheFactoryBase
    {
        private readonly LookupCacheBuilder _builder = new LookupCacheBuilder();
        private readonly ConcurrentDictionary<string, Lazy<object>> _cacheMap = new ConcurrentDictionary<string, Lazy<object>>();
        private readonly Dictionary<string, ImplParams> _cacheImplParams = new Dictionary<string, ImplParams>();
 
        protected LookupCacheFactoryBase()
        {
            // Auto-dispose on process exit
            AppDomain.CurrentDomain.ProcessExit += (s, e) => DisposeAllCaches();
        }

        /// <summary>
        /// Register a cache with reload function
        /// </summary>
        public void RegisterCache<T>(string apiName, string lookupName, Func<CancellationToken, Task<List<T>>> fetchFunc, double cacheDurationHours)
        {
            string cacheKey = GetCacheKey<T>(apiName, lookupName);
            lock (_cacheImplParams)
            {
                // The first registration for a key wins; later calls with the same key are
                // ignored, even with a different fetch function or duration.
                if (!_cacheImplParams.ContainsKey(cacheKey))
                {
                    _cacheImplParams.Add(cacheKey, ImplParams.CreateObj(fetchFunc, cacheDurationHours));
                }
            }
        }

        /// <summary>
        /// Invalidate a specific cache by key
        /// </summary>
        public void InvalidateCache<T>(string apiName, string lookupName)
        {
            string cacheKey = GetCacheKey<T>(apiName, lookupName);
            if (_cacheMap.TryGetValue(cacheKey, out var existing))
            {
                // Reading Value builds the cache if it had not been built yet, before Invalidate
                // is called on it.
                var impl = (ILookupCache<T>)existing.Value;
                impl.Invalidate();
                _cacheMap.TryRemove(cacheKey, out _);
            }
        }

        /// <summary>
        /// Gets the cache or builds if not built
        /// </summary>   
        internal ILookupCache<T> GetCache<T>(string apiName, string lookupName)
        {
            string key = this.GetCacheKey<T>(apiName, lookupName);

            // Storing a Lazy means that even if GetOrAdd runs this factory twice under contention,
            // only the stored Lazy's build is used.
            var lazy = _cacheMap.GetOrAdd(key, k =>
            {
                ImplParams prams;

                lock (_cacheImplParams)
                {
                    if (!_cacheImplParams.TryGetValue(k, out prams))
                    {
                        // Thrown inside the factory, so nothing is added for an unregistered key,
                        // and a call made after registration can still succeed.
                        throw new InvalidOperationException($"Cache not registered: {k}");
                    }
                }

                // The cast holds because the key includes T's full name, so only a registration
                // made with the same T can match.
                Func<CancellationToken, Task<List<T>>> fetchFunc = (Func<CancellationToken, Task<List<T>>>)prams.FetchFunc;
                var lazyObj = new Lazy<object>(() => _builder.GetDataImpl<T>(key, fetchFunc, prams.CacheDurationHours));
                return lazyObj;
            });

            return (ILookupCache<T>)lazy.Value;            
        }

        /// <summary>
        /// Gets the unique cache key for the given generic type and parameter
        /// </summary>
        /// <param name="apiName">Name of the api</param>
        /// <param name="lookupName">Name of the lookup</param>
        internal string GetCacheKey<T>(string apiName, string lookupName)
        {
            // For example, T = string, apiName "Crew" and lookupName "Rank" give
            // "System.String:Crew:Rank".
            return $"{typeof(T).FullName}:{apiName}:{lookupName}";
        }

        private void DisposeAllCaches()
        {
            // Any exception ends the loop, so the caches after the failing one are not disposed.
            try
            {
                foreach (var kvp in _cacheMap.Values)
                {
                    object cache = null;
                    // Caches that were never requested are skipped rather than built just to be
                    // disposed.
                    if (kvp.IsValueCreated)
                    {
                        cache = kvp.Value;
                    }

                    if (cache is IDisposable disposable)
                    {
                        disposable.Dispose();
                    }
                }
            }
            catch
            {
                // Ignore exceptions when disposing caches
            }
        }
    }
}
