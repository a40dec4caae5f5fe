using EvraTo.Framework.Common.Services;
using CommonServiceLocator;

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

    private static readonly System.Lazy<ApiLookupCache> _instance = new System.Lazy<ApiLookupCache>(() => new ApiLookupCache());
    private IViewModelService _vmService;

    /// <summary>
    /// The one cache of the application's API lookups.
    /// </summary>
    public static ApiLookupCache Instance
    {
        get { return _instance.Value; }
    }

    /// <summary>
    /// The services the fetch functions call, resolved from the container on first use.
    /// </summary>
    public IViewModelService VMService
    {
        get { return _vmService ?? (_vmService = ServiceLocator.Current.GetInstance<IViewModelService>()); }
    }

    public CrewPlanningCache CrewPlanning { get; }

    public SSCrewingCache SSCrewing { get; }

    public CrewingServiceCoreCache CrewingServiceCore { get; }
}
