/*
 * Routes the dashboard's actions to views: each method hands a fixed module name and view name to
 * the base class's NavigateToView and passes the caller's navigation context through unchanged.
 * The constructor registers the area as SSTechnicalManagerDashboard, and every method except
 * NavigateStart names that same module. None of the methods takes or passes view parameters, so
 * each dialog opens with only the context.
 */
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
            // The module name is written out here rather than read from the constructor, so
            // renaming the area means changing this literal and all its siblings together.
            NavigateToView("SSTechnicalManagerDashboard", "GHGRatingReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateGroupKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "GroupKPIReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateKeyCustomerMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "KeyCustomerMaintainerDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOfficeKPIReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "OfficeKPIReportDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateOverallFleetPerformanceDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "OverallFleetPerformanceDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateRightShipVesselMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "RightShipVesselMaintainerDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            // Unlike the other methods, this one names the SeniorManagersAndDirectorsDashboard
            // module and passes no context, so the start view is opened through the two-argument
            // overload of NavigateToView.
            NavigateToView("SeniorManagersAndDirectorsDashboard", "TechnicalManagerDashboardStartView");
        }

        /// <inheritdoc />
        public void NavigateToHistoryTrendsGraphView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("SSTechnicalManagerDashboard", "HistoryTrendsGraphView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateVesselKpiMaintainerDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The view name is a plain string, so the compiler does not check it against the name
            // the view is registered under.
            NavigateToView("SSTechnicalManagerDashboard", "VesselKpiMaintainerDialogView", navigationContext);
        }
    }
}
