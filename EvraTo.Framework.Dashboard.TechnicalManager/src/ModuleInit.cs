/*
 * Hooks this dashboard into the host's module system. The constructor stores the Unity container
 * it is given in _container. RegisterViews registers six view types with the module service, each
 * under the key SeniorManagersAndDirectorsDashboard with its own view name. GetModuleInfo
 * describes the module under that same key, with an icon built from the
 * ReplicationDashboardGeometry resource.
 */
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.TechnicalManager.View;
using EvraTo.Framework.Dashboard.TechnicalManager.View.VesselStatus;

namespace EvraTo.Framework.Dashboard.TechnicalManager
{
    public class ModuleInit : BaseModuleInit
    {
        private IUnityContainer _container;
        public ModuleInit(IUnityContainer container)
        {
            _container = container;
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<StartView>("SeniorManagersAndDirectorsDashboard", "TechnicalManagerDashboardStartView");
            moduleService.RegisterView<OfficeSummaryDetailsView>("SeniorManagersAndDirectorsDashboard", "OfficeDetailsView");
            // OfficeSummaryView is qualified with View.Activities, a different namespace from the
            // other views registered here.
            moduleService.RegisterView<View.Activities.OfficeSummaryView>("SeniorManagersAndDirectorsDashboard", "OfficeSummaryView");
            moduleService.RegisterView<VesselStatusView>("SeniorManagersAndDirectorsDashboard", "VesselStatusView");
            moduleService.RegisterView<HazocMaxView>("SeniorManagersAndDirectorsDashboard", "HazocMaxView");
            moduleService.RegisterView<SeafarerDeclarationComplianceDetailsView>("SeniorManagersAndDirectorsDashboard", "SeafarerDeclarationComplianceDetailsView");
        }

        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("SeniorManagersAndDirectorsDashboard", new ResourceIcon("ReplicationDashboardGeometry"), false);
        }
    }
}
