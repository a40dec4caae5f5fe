using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard
{
    /// <summary>
    /// The navigation of the SentinelDashboard area: each method opens the registered view its name stands for.
    /// </summary>
    public class SentinelDashboardNavigation : BaseModuleNavigation, ISentinelDashboardNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SentinelDashboardNavigation(IModuleService moduleService)
            : base("SentinelDashboard", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateActiveOverrideDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter)
        {
            NavigateToView("SentinelDashboard", "ActiveOverrideDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSentinelDashboardStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard.SentinelDashboardNavigationParameter parameter)
        {
            NavigateToView("SentinelDashboard", "SentinelDashboardStartView", navigationContext, parameter);
        }
    }
}
