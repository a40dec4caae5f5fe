/*
 * Registers one lookup, the crew movement types, with the shared ApiLookupCache, whose constructor
 * creates this object. The fetch calls the crew planning API with an empty request and passes 12
 * where the other registrations pass 6. No accessor for it is exposed here.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;

public class CrewPlanningCache
{
    private readonly ApiLookupCache _base;
    private const string ApiName = "CrewPlanningAPI";
    private const string MovementTypesLookup = "MovementTypes";

    public CrewPlanningCache(ApiLookupCache apiCache)
    {
        _base = apiCache;
        _base.RegisterCache<CrewMovementTypesResponse>(ApiName, MovementTypesLookup, FetchMovementTypesAsync, 12);
    }

    private Task<List<CrewMovementTypesResponse>> FetchMovementTypesAsync(CancellationToken token)
    {
        return _base.VMService.DataService.CrewPlanningAPI.GetCrewMovementTypesDetails(new CrewMovementTypesRequest(), token);
    }
}
