using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard
{
    /// <summary>
    /// The navigation of the SSTechnicalManagerDashboard area: each method opens the registered view its name stands for.
    /// </summary>
    public class SSTechnicalManagerDashboardNavigation : BaseModuleNavigation, ISSTechnicalManagerDashboardNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public SSTechnicalManagerDashboardNavigation(IModuleService moduleService)
            : base("SSTechnicalManagerDashboard", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateGHGRatingReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGHGRatingReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGroupKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateGroupKPIReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateKeyCustomerMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateKeyCustomerMaintainerDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOfficeKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateOfficeKPIReportDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOverallFleetPerformanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateOverallFleetPerformanceDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRightShipVesselMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateRightShipVesselMaintainerDialogView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            Navigate(nameof(NavigateStart));
        }

        /// <inheritdoc />
        public void NavigateToHistoryTrendsGraphView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateToHistoryTrendsGraphView), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselKpiMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigateVesselKpiMaintainerDialogView), navigationContext);
        }
    }
}
