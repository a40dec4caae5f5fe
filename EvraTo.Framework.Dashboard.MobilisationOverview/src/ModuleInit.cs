/*
 * Plugs the mobilisation overview dashboard into the host's module system. GetModuleInfo describes
 * the module under the key "MobilisationOverviewDashboard", and RegisterViews maps view names
 * under that same key to view classes. The key literal is repeated in every call, so a rename must
 * change each one.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.MobilisationOverview.View.Start.MobilisationOverview;


namespace EvraTo.Framework.Dashboard.MobilisationOverview
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon comes from the resource named "CrewGeometry" rather than from one of the
            // geometry keys in Constant.
            return new ModuleInfo("MobilisationOverviewDashboard", new ResourceIcon("CrewGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<View.Start.StartView>("MobilisationOverviewDashboard", "MobilisationOverviewDashboardStartView");
            moduleService.RegisterView<CrewAwaitingAcceptanceView>("MobilisationOverviewDashboard", "CrewAwaitingAcceptanceView");
            // Only this registration names a view model type alongside the view; the other four
            // give the view class alone.
            moduleService.RegisterView<CrewPoolVesselDetailsDialogView, ViewModel.Start.MobilisationOverview.CrewPoolVesselDetailsDialogViewModel>("MobilisationOverviewDashboard", "CrewPoolVesselDetailsDialogView");
            moduleService.RegisterView<CrewScheduledActivityView>("MobilisationOverviewDashboard", "CrewScheduledActivityView");
            moduleService.RegisterView<CrewReleasedDetailsView>("MobilisationOverviewDashboard", "CrewReleasedDetailsView");
        }
    }
}
