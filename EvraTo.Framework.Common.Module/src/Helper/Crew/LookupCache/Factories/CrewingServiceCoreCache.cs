/*
 * Registers four lookups with the shared ApiLookupCache under one API name: pay scale item names,
 * nationalities, pay scale years and vessel wage group types, each passing 6 as its last argument.
 * Each fetch reads VMService when it runs, so the service is resolved then rather than when this
 * object is built. Only the pay scale item names have a typed accessor here; the other three are
 * reached through the base by name.
 */
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;

public class CrewingServiceCoreCache
{
    private readonly ApiLookupCache _base;
    private const string ApiName = "CrewingServiceCore";
    private const string PayScaleItemNamesLookup = "PayScaleItemNames";
    private const string NationalitiesLookup = "Nationalities";
    private const string PayScaleYearLookup = "PayScaleYear";
    private const string VesselWageGroupTypesLookup = "VesselWageGroupTypes";

    public CrewingServiceCoreCache(ApiLookupCache apiCache)
    {
        _base = apiCache;
        _base.RegisterCache<PayRollPayScaleItemDetail>(ApiName, PayScaleItemNamesLookup, FetchPayScaleItemNamesLookupAsync, 6);
        _base.RegisterCache<Lookup>(ApiName, NationalitiesLookup, FetchNationalitiesLookupAsync, 6);
        _base.RegisterCache<Lookup>(ApiName, PayScaleYearLookup, FetchPayScaleYearLookupAsync, 6);
        _base.RegisterCache<Lookup>(ApiName, VesselWageGroupTypesLookup, FetchVesselWageGroupTypesLookupAsync, 6);
    }

    private Task<List<PayRollPayScaleItemDetail>> FetchPayScaleItemNamesLookupAsync(CancellationToken token)
    {
        // Passes null as the first argument along with the token.
        return _base.VMService.DataService.CrewingDataserviceAPI.GetPayScaleItemNames(null, token);
    }
    private Task<List<Lookup>> FetchNationalitiesLookupAsync(CancellationToken token)
    {
        return _base.VMService.DataService.CrewingDataserviceAPI.GetNationalities(token);
    }
    private Task<List<Lookup>> FetchPayScaleYearLookupAsync(CancellationToken token)
    {
        // Goes to AccountsServiceCoreAPI rather than the crewing data service, though it is
        // registered under this class's API name.
        return _base.VMService.DataService.AccountsServiceCoreAPI.GetPayScaleYear(token);
    }
    private Task<List<Lookup>> FetchVesselWageGroupTypesLookupAsync(CancellationToken token)
    {
        return _base.VMService.DataService.CrewingDataserviceAPI.GetVesselWageGroupTypes(token);
    }

    /// <summary>
    /// The pay scale item names.
    /// </summary>
    public ILookupCache<PayRollPayScaleItemDetail> PayscaleItemNames
    {
        get { return _base.GetCache<PayRollPayScaleItemDetail>(ApiName, PayScaleItemNamesLookup); }
    }
}
