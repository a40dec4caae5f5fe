using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Home
{
    /// <summary>
    /// The navigation of the Home area: each method opens the registered view its name stands for.
    /// </summary>
    public class HomeNavigation : BaseModuleNavigation, IHomeNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public HomeNavigation(IModuleService moduleService)
            : base("Home", moduleService)
        {
        }

        /// <inheritdoc />
        public void HomeNavigateUserFavourites(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("Home", "HomeNavigateUserFavouritesView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselOverview(string vesselId)
        {
            NavigateToView("Home", "VesselOverviewView", vesselId);
        }
    }
}
