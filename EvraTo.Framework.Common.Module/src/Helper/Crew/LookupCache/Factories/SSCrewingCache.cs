/*
 * Registers the crew document types lookup with the shared ApiLookupCache and exposes it as a
 * typed cache. The fetch calls the SSCrewing API with an empty request.
 */
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Crew;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;

public class SSCrewingCache
{
    private readonly ApiLookupCache _base;
    private const string ApiName = "SSCrewingAPI";
    private const string CrewDocumentTypeLookup = "CrewDocumentType";

    public SSCrewingCache(ApiLookupCache apiCache)
    {
        _base = apiCache;
        // As a type argument, CrewDocumentTypeLookup names the model type, because a type argument
        // looks up only types. As a method argument, it is the string constant.
        _base.RegisterCache<CrewDocumentTypeLookup>(ApiName, CrewDocumentTypeLookup, FetchCrewDocumentTypesAsync, 6);
    }

    private Task<List<CrewDocumentTypeLookup>> FetchCrewDocumentTypesAsync(CancellationToken token)
    {
        return _base.VMService.DataService.SSCrewingAPI.GetCrewDocumentType(new CrewDocumentTypeRequest(), token);
    }

    /// <summary>
    /// The crew document types.
    /// </summary>
    public ILookupCache<CrewDocumentTypeLookup> CrewDocumentType
    {
        get { return _base.GetCache<CrewDocumentTypeLookup>(ApiName, CrewDocumentTypeLookup); }
    }
}
