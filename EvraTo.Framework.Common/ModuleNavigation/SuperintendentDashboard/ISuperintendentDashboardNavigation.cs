namespace EvraTo.Framework.Common.ModuleNavigation.SuperintendentDashboard
{
    /// <summary>
    /// Opens the views of the SuperintendentDashboard area.
    /// </summary>
    public partial interface ISuperintendentDashboardNavigation
    {
    }
}
