namespace EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard
{
    /// <summary>
    /// Opens the views of the TechnicalManagerDashboard area.
    /// </summary>
    public interface ITechnicalManagerDashboardNavigation
    {
        /// <summary>
        /// Opens the view NavigateHazoccLandingPage stands for.
        /// </summary>
        void NavigateHazoccLandingPage(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OpenEnvironmentalManagementLandingPage stands for.
        /// </summary>
        void OpenEnvironmentalManagementLandingPage(object parameter);

        /// <summary>
        /// Opens the view OpenVoyageReportingLandingPage stands for.
        /// </summary>
        void OpenVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
