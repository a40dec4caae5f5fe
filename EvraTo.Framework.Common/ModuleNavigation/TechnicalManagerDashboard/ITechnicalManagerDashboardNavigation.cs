namespace EvraTo.Framework.Common.ModuleNavigation.TechnicalManagerDashboard
{
    /// <summary>
    /// Opens the views of the TechnicalManagerDashboard area.
    /// </summary>
    public partial interface ITechnicalManagerDashboardNavigation
    {
    }
}
