using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Interfaces
{
    /// <summary>
    /// A cached lookup list: read on demand, warmed in advance, or dropped so the next read reloads it.
    /// </summary>
    public interface ILookupCache<T>
    {
        /// <summary>
        /// Returns a fresh copy of the cached list, loading it first when the cache is empty.
        /// </summary>
        Task<List<T>> GetAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Loads the list into the cache without returning it.
        /// </summary>
        Task LoadAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Drops the cached list.
        /// </summary>
        void Invalidate();
    }
}
