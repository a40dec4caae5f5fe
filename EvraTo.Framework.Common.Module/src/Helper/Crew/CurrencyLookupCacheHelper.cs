/*
 * Builds and caches the currency lookup list, putting preferred currencies first. The first call
 * fetches the preferred-currency table attributes and the full currency list from the data
 * service, merges them and stores the result in a static field that later calls reuse until
 * InvalidateCache drops it. A canceled fetch yields null, and if no currencies arrive nothing is
 * cached, so the next call tries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.Common.Module.Helper.Crew
{
    public static class CurrencyLookupCacheHelper
    {
        /// <summary>
        /// Shared by every caller for the life of the process; null means not loaded yet.
        /// </summary>
        private static List<Lookup> _currencyListPersistent;
        private static EvraTo.Framework.Common.Services.IViewModelService _vmService;
        /// <summary>
        /// Resolved from the service locator on first use and reused afterwards.
        /// </summary>
        private static EvraTo.Framework.Common.Services.IViewModelService VMService => _vmService ?? (_vmService = CommonServiceLocator.ServiceLocator.Current.GetInstance<EvraTo.Framework.Common.Services.IViewModelService>());

        private static async Task<List<TableAttribute>> GetPreferredCurrencyListAsync(CancellationToken token)
        {
            List<TableAttribute> preferredCurrencylist = null;
            try
            {
                preferredCurrencylist = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("CrewExpensePreferredCurrency", token);
            }
            catch (OperationCanceledException)
            {

            }
            return preferredCurrencylist;
        }
        public static async Task<List<Lookup>> GetCurrencyListAsync(CancellationToken token)
        {
            if (_currencyListPersistent == null)
            {
                //Get Currency Code
                //First Get from cache
                //If not found Load from serive Save in cahche
                //Show In List
                var preferredCurrencylist = await GetPreferredCurrencyListAsync(token);
                List<Lookup> localCurrencyList = null;
                List<Lookup> prefferedCurrencyList = null;
                try
                {
                    localCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
                }
                catch (OperationCanceledException)
                {

                }

                if (preferredCurrencylist != null && preferredCurrencylist.Any() && localCurrencyList != null && localCurrencyList.Any())
                {
                    // Keeps only currencies whose Identifier equals a preferred attribute's
                    // AttributeName, ordered by BitValue. Example: code X with BitValue 2 and code
                    // Y with BitValue 1 gives Y, then X.
                    prefferedCurrencyList = (from p in localCurrencyList
                                             join pm in preferredCurrencylist
                                             on p.Identifier equals pm.AttributeName
                                             orderby pm.BitValue
                                             select new { p, pm }).Select(a => new Lookup { Identifier = a.p.Identifier, Description = a.p.Description }).ToList();
                    // Appends every other currency in service order, so preferred ones lead and
                    // none appears twice.
                    prefferedCurrencyList.AddRange(localCurrencyList.Where(local => prefferedCurrencyList.All(preffered => local.Identifier != preffered.Identifier)));
                    _currencyListPersistent = prefferedCurrencyList;
                }
                else if (localCurrencyList != null && localCurrencyList.Any())
                {
                    // With no preferred list, each entry's Description is set to its Identifier
                    // rather than to the service description.
                    _currencyListPersistent = new List<Lookup>(localCurrencyList.Select(item => new Lookup { Identifier = item.Identifier, Description = item.Identifier }));
                }
            }

            // Null when nothing has been loaded; otherwise the result of GetClone on the cached
            // list.
            return _currencyListPersistent?.GetClone();
        }

        public static void InvalidateCache()
        {
            // Clearing and nulling the field makes the next GetCurrencyListAsync fetch from the
            // service again.
            if (_currencyListPersistent != null)
            {
                _currencyListPersistent.Clear();
                _currencyListPersistent = null;
            }
        }
    }
}
