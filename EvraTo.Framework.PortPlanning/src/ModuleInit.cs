/*
 * Registers the port planning module with the framework's module service. GetModuleInfo describes
 * the module under the key "PortPlanning" with the "AtPortGeometry" icon resource, and
 * RegisterViews maps each view type to a name under that same key. Some registrations pair a view
 * with its view model type, while the start, overview and task board start views are registered on
 * their own. Every registration name is produced by nameof, so it always equals the view class
 * name.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PortPlanning.View;
using EvraTo.Framework.PortPlanning.View.Start.CrewLineup;
using EvraTo.Framework.PortPlanning.View.Start.Overview;
using EvraTo.Framework.PortPlanning.ViewModel.Start.CrewLineup;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Overview;
using EvraTo.Framework.PortPlanning.ViewModel.Start.Tasks.AddTasks;

namespace EvraTo.Framework.PortPlanning
{
    public class ModuleInit : BaseModuleInit
    {
        /// <inheritdoc />
        protected override ModuleInfo GetModuleInfo()
        {
            // The module key here is the same string that every RegisterViews call passes as its
            // first argument, so changing one without the others splits the registrations from the
            // module.
            return new ModuleInfo("PortPlanning", new ResourceIcon("AtPortGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The one-type-argument overload supplies no view model type for this view.
            moduleService.RegisterView<PortPlanningStartView>("PortPlanning", nameof(PortPlanningStartView));
            moduleService.RegisterView<PortPlanningOverviewView>("PortPlanning", nameof(PortPlanningOverviewView));
            // From here on, the second type argument names the view model the service pairs with
            // the view.
            moduleService.RegisterView<AddEditPortActivityDialogView, AddEditPortActivityDialogViewModel>("PortPlanning", nameof(AddEditPortActivityDialogView));
            moduleService.RegisterView<EditPortActivityDialogView, EditPortActivityDialogViewModel>("PortPlanning", nameof(EditPortActivityDialogView));
            moduleService.RegisterView<OverviewSearchDialogView, OverviewSearchDialogViewModel>("PortPlanning", nameof(OverviewSearchDialogView));
            moduleService.RegisterView<AddCountriesDialogView, AddCountriesDialogViewModel>("PortPlanning", nameof(AddCountriesDialogView));
            moduleService.RegisterView<SelectPortDialogView, SelectPortDialogViewModel>("PortPlanning", nameof(SelectPortDialogView));
            moduleService.RegisterView<ViewSelectedPortsView, ViewSelectedPortsViewModel>("PortPlanning", nameof(ViewSelectedPortsView));
            moduleService.RegisterView<AddPortsDialogView, AddPortsDialogViewModel>("PortPlanning", nameof(AddPortsDialogView));
            moduleService.RegisterView<ExpectedDeliveriesDialogView, ExpectedDeliveriesDialogViewModel>("PortPlanning", nameof(ExpectedDeliveriesDialogView));
            moduleService.RegisterView<CertificatesDialogView, CertificatesDialogViewModel>("PortPlanning", nameof(CertificatesDialogView));
            moduleService.RegisterView<CrewLineupDialogView, CrewLineupDialogViewModel>("PortPlanning", nameof(CrewLineupDialogView));
            moduleService.RegisterView<LoadSearchTemplatesView, LoadSearchTemplatesViewModel>("PortPlanning", nameof(LoadSearchTemplatesView));
            moduleService.RegisterView<LineupCrewListView, LineupCrewListViewModel>("PortPlanning", nameof(LineupCrewListView));
            // Uses nameof like the rest, so renaming a view class also changes the name it is
            // registered under.
            moduleService.RegisterView<PortPlanningTaskBoardStartView>("PortPlanning", nameof(PortPlanningTaskBoardStartView));
        }
    }
}
