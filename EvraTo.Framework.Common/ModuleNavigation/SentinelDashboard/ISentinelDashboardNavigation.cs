namespace EvraTo.Framework.Common.ModuleNavigation.SentinelDashboard
{
    /// <summary>
    /// Opens the views of the SentinelDashboard area.
    /// </summary>
    public partial interface ISentinelDashboardNavigation
    {
    }
}
