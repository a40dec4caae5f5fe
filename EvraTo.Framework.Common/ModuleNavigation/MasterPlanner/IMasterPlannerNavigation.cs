namespace EvraTo.Framework.Common.ModuleNavigation.MasterPlanner
{
    /// <summary>
    /// Opens the views of the MasterPlanner area.
    /// </summary>
    public interface IMasterPlannerNavigation
    {
        /// <summary>
        /// Opens the view NavigatesToOptimiserResultView stands for.
        /// </summary>
        void NavigatesToOptimiserResultView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigatesToSolvedBerthDetailDialogView stands for.
        /// </summary>
        void NavigatesToSolvedBerthDetailDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string requestId, object vesselId, object planningCellId);
    }
}
