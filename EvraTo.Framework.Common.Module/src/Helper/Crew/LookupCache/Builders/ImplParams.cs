using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Builders
{
    /// <summary>
    /// What a registered cache is built from: its fetch function (typed by the list it returns) and
    /// how long a load stays valid.
    /// </summary>
    public class ImplParams
    {
        private ImplParams(object fetchFunc, double cacheDurationHours)
        {
            FetchFunc = fetchFunc;
            CacheDurationHours = cacheDurationHours;
        }

        /// <summary>
        /// The registered Func&lt;CancellationToken, Task&lt;List&lt;T&gt;&gt;&gt;.
        /// </summary>
        public object FetchFunc { get; }

        /// <summary>
        /// Hours a loaded list stays cached.
        /// </summary>
        public double CacheDurationHours { get; }

        /// <summary>
        /// Captures a cache registration.
        /// </summary>
        public static ImplParams CreateObj<T>(Func<CancellationToken, Task<List<T>>> fetchFunc, double cacheDurationHours)
        {
            if (fetchFunc == null)
            {
                throw new ArgumentNullException(nameof(fetchFunc));
            }

            return new ImplParams(fetchFunc, cacheDurationHours);
        }
    }
}
