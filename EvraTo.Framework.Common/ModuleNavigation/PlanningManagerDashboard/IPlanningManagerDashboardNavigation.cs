namespace EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard
{
    /// <summary>
    /// Opens the views of the PlanningManagerDashboard area.
    /// </summary>
    public interface IPlanningManagerDashboardNavigation
    {
        /// <summary>
        /// Opens the view NavigatesToPlanningManagerView stands for.
        /// </summary>
        void NavigatesToPlanningManagerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string planningCellId);
    }
}
