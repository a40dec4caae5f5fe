namespace EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard
{
    /// <summary>
    /// Opens the views of the PlanningManagerDashboard area.
    /// </summary>
    public partial interface IPlanningManagerDashboardNavigation
    {
    }
}
