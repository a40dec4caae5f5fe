namespace EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard
{
    /// <summary>
    /// Opens the views of the SSTechnicalManagerDashboard area.
    /// </summary>
    public interface ISSTechnicalManagerDashboardNavigation
    {
        /// <summary>
        /// Opens the view NavigateGHGRatingReportDialogView stands for.
        /// </summary>
        void NavigateGHGRatingReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateGroupKPIReportDialogView stands for.
        /// </summary>
        void NavigateGroupKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateKeyCustomerMaintainerDialogView stands for.
        /// </summary>
        void NavigateKeyCustomerMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateOfficeKPIReportDialogView stands for.
        /// </summary>
        void NavigateOfficeKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateOverallFleetPerformanceDialogView stands for.
        /// </summary>
        void NavigateOverallFleetPerformanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateRightShipVesselMaintainerDialogView stands for.
        /// </summary>
        void NavigateRightShipVesselMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateStart stands for.
        /// </summary>
        void NavigateStart();

        /// <summary>
        /// Opens the view NavigateToHistoryTrendsGraphView stands for.
        /// </summary>
        void NavigateToHistoryTrendsGraphView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateVesselKpiMaintainerDialogView stands for.
        /// </summary>
        void NavigateVesselKpiMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
