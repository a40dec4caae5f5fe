using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PlanningManagerDashboard
{
    /// <summary>
    /// The navigation of the PlanningManagerDashboard area: each method opens the registered view its name stands for.
    /// </summary>
    public class PlanningManagerDashboardNavigation : BaseModuleNavigation, IPlanningManagerDashboardNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PlanningManagerDashboardNavigation(IModuleService moduleService)
            : base("PlanningManagerDashboard", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigatesToPlanningManagerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string planningCellId)
        {
            NavigateToView("PlanningManagerDashboard", "PlanningManagerView", navigationContext, planningCellId);
        }
    }
}
