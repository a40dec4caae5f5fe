using EvraTo.Framework.Common.Module.Lifetime.Interfaces;

namespace EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;

public partial class ApiLookupCache : LookupCacheFactoryBase
{
    /// <summary>
    /// Each factory registers its caches on this instance while it is being constructed.
    /// </summary>
    private ApiLookupCache()
    {
        CrewPlanning = new CrewPlanningCache(this);
        SSCrewing = new SSCrewingCache(this);
        CrewingServiceCore = new CrewingServiceCoreCache(this);
    }
}
