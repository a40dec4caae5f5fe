namespace EvraTo.Framework.Common.ModuleNavigation.Home
{
    /// <summary>
    /// Opens the views of the Home area.
    /// </summary>
    public interface IHomeNavigation
    {
        /// <summary>
        /// Opens the view HomeNavigateUserFavourites stands for.
        /// </summary>
        void HomeNavigateUserFavourites(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateVesselOverview stands for.
        /// </summary>
        void NavigateVesselOverview(string vesselId);
    }
}
