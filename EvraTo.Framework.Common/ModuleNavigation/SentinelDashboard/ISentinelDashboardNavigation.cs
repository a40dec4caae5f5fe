namespace EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard
{
    /// <summary>
    /// Opens the views of the SentinelDashboard area.
    /// </summary>
    public interface ISentinelDashboardNavigation
    {
        /// <summary>
        /// Opens the view NavigateActiveOverrideDetails stands for.
        /// </summary>
        void NavigateActiveOverrideDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSentinelDashboardStartView stands for.
        /// </summary>
        void NavigateSentinelDashboardStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter);
    }
}
