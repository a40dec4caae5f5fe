/*
 * Registers the Master Planner dashboard module: it supplies the module's metadata and registers
 * four views with the module service under string names.
 */
namespace EvraTo.Framework.Dashboard.MasterPlanner
{
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Dashboard.MasterPlanner.View.Start;
    using EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner;
    using EvraTo.Framework.Dashboard.MasterPlanner.View.Start.MasterPlanner.OptimiserResult;
    using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner;
    using EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Start.MasterPlanner.OptimiserResult;

    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // The name here is the same literal passed as the first argument to every RegisterView
            // call below.
            return new ModuleInfo("MasterPlannerDashboard", null, false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // StartView and OptimiserResultStartView are registered with a view type only, while
            // the other two views also name a view-model type.
            moduleService.RegisterView<StartView>("MasterPlannerDashboard", "MasterPlannerDashboardStartView");
            moduleService.RegisterView<MasterPlannerRunOptimiserView, MasterPlannerRunOptimiserViewModel>("MasterPlannerDashboard", "MasterPlannerRunOptimiserView");
            moduleService.RegisterView<OptimiserResultStartView>("MasterPlannerDashboard", "OptimiserResultStartView");
            moduleService.RegisterView<SolvedBerthDetailDialogView, SolvedBerthDetailDialogViewModel>("MasterPlannerDashboard", "SolvedBerthDetailDialogView");
        }
    }
}
