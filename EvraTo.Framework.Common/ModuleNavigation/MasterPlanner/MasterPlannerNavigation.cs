using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.MasterPlanner
{
    /// <summary>
    /// The navigation of the MasterPlanner area: each method opens the registered view its name stands for.
    /// </summary>
    public class MasterPlannerNavigation : BaseModuleNavigation, IMasterPlannerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public MasterPlannerNavigation(IModuleService moduleService)
            : base("MasterPlanner", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigatesToOptimiserResultView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("MasterPlannerDashboard", "OptimiserResultStartView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigatesToSolvedBerthDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string requestId, object vesselId, object planningCellId)
        {
            NavigateToView("MasterPlannerDashboard", "SolvedBerthDetailDialogView", navigationContext, new Dictionary<string, string> { { "RequestId", requestId }, { "VesselId", vesselId?.ToString() }, { "PlanningCellId", planningCellId?.ToString() } });
        }
    }
}
