using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard
{
    /// <summary>
    /// The navigation of the TechnicalManagerDashboard area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class TechnicalManagerDashboardNavigation : BaseModuleNavigation, ITechnicalManagerDashboardNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public TechnicalManagerDashboardNavigation(IModuleService moduleService)
            : base("TechnicalManagerDashboard", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateHazoccLandingPage(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("HazOcs", "HazOccLandingPageView", parameter);
        }

        /// <inheritdoc />
        public void OpenEnvironmentalManagementLandingPage(object parameter)
        {
            NavigateToView("EnvironmentalManagement", "LandingPageView", parameter);
        }

        /// <inheritdoc />
        public void OpenVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("VoyageReporting", "VoyageReportingLandingPageView", parameter);
        }
    }
}
