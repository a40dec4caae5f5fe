namespace EvraTo.Framework.Common.ModuleNavigation.SSTechnicalManagerDashboard
{
    /// <summary>
    /// Opens the views of the SSTechnicalManagerDashboard area.
    /// </summary>
    public partial interface ISSTechnicalManagerDashboardNavigation
    {
    }
}
