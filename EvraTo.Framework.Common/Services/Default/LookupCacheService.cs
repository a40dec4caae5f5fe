using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Shared.Common;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Keeps each lookup list after its first read; a list whose load fails or comes back empty is read
    /// again on the next request.
    /// </summary>
    public class LookupCacheService : ILookupCacheService
    {
        private readonly IDataService _dataService;
        private readonly ConcurrentDictionary<LookupType, List<Lookup>> _lookups = new ConcurrentDictionary<LookupType, List<Lookup>>();

        /// <summary>
        /// Creates the cache over the data service the lists are read from.
        /// </summary>
        public LookupCacheService(IDataService dataService)
        {
            _dataService = dataService;
        }

        /// <inheritdoc />
        public Lookup GetLookupByLookupText(LookupType lookupType, string lookupText)
        {
            List<Lookup> lookups;
            if (!_lookups.TryGetValue(lookupType, out lookups))
            {
                // Read on a pool thread so that the caller's dispatcher is not needed to finish the call.
                lookups = Task.Run(() => LoadAsync(lookupType, CancellationToken.None)).GetAwaiter().GetResult();
                if (lookups != null && lookups.Any())
                {
                    _lookups[lookupType] = lookups;
                }
            }

            return lookups?.FirstOrDefault(x => x.LookupText == lookupText);
        }

        private Task<List<Lookup>> LoadAsync(LookupType lookupType, CancellationToken cancellationToken)
        {
            switch (lookupType)
            {
                case LookupType.Currency:
                    return _dataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(cancellationToken);
                default:
                    throw new ArgumentOutOfRangeException(nameof(lookupType), lookupType, null);
            }
        }
    }
}
