/*
 * Registers the HSEQ manager dashboard with the framework in three parts. GetModuleInfo supplies
 * the module name and icon, and RegisterViews pairs the start view with its view model.
 * RegisterHomeViews then adds named view types to the shared Unity container so navigation can
 * resolve them by string key, and places each tile type into its named dashboard region.
 */
using Microsoft.Practices.Prism.Regions;
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQManager.View;
using EvraTo.Framework.Dashboard.HSEQManager.View.DrillsAndCampaign;
using EvraTo.Framework.Dashboard.HSEQManager.View.HazOcc;
using EvraTo.Framework.Dashboard.HSEQManager.View.HazOcc.Views;
using EvraTo.Framework.Dashboard.HSEQManager.View.KPI;
using EvraTo.Framework.Dashboard.HSEQManager.View.MOC;
using EvraTo.Framework.Dashboard.HSEQManager.View.OfficeInspectionsOD;
using EvraTo.Framework.Dashboard.HSEQManager.View.Overview;
using EvraTo.Framework.Dashboard.HSEQManager.View.PortStateControl;
using EvraTo.Framework.Dashboard.HSEQManager.View.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQManager.View.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.View.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQManager.View.WorkAndRest;
using EvraTo.Framework.Dashboard.HSEQManager.View.WorkAndRestHours;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel;

namespace EvraTo.Framework.Dashboard.HSEQManager
{
    /// <summary>
    /// Registers the HSEQ manager dashboard: its start view with the start view model, its tile views
    /// under the keys its navigation asks for, and the tiles placed in its dashboard regions.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Unity injects the container at construction, and RegisterHomeViews later adds its named
        /// registrations to it.
        /// </summary>
        private readonly IUnityContainer _container;

        public ModuleInit(IUnityContainer container)
        {
            _container = container;
        }

        protected override ModuleInfo GetModuleInfo()
        {
            // The name the dashboard's permission checks use.
            return new ModuleInfo("HSEQManagerDashboard", new ResourceIcon("VesselGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // The first string matches the module name given in GetModuleInfo, and the second is
            // the key of the start view itself.
            moduleService.RegisterView<StartView, StartViewModel>("HSEQManagerDashboard", "HSEQManagerDashboardStartView");
        }

        /// <summary>
        /// The keys are the view names this dashboard's view models navigate to where the region does
        /// not already hold that view; they share the container with the HSEQ superintendent
        /// dashboard's keys, so none repeats one of those.
        /// </summary>
        protected override void RegisterHomeViews(IRegionManager regionManager)
        {
            // Registering under object with a name is how Prism region navigation resolves a view
            // from a string. The name must equal exactly the key passed to RequestNavigate, as
            // ViewKeys does with "TargetsMaxView".
            _container.RegisterType(typeof(object), typeof(TargetsMaxView), "TargetsMaxView");
            _container.RegisterType(typeof(object), typeof(JobSafetyAnalysisMaxView), "JobSafetyAnalysisMaxView");
            // This type is fully qualified because its namespace has no using directive in this
            // file.
            _container.RegisterType(typeof(object), typeof(View.OfficeSafetyAnalysis.OfficeSafetyAnalysisMaxView), "OfficeSafetyAnalysisMaxView");
            _container.RegisterType(typeof(object), typeof(WorkAndRestDetailsView), "WorkAndRestDetailsView");
            // The key keeps the spelling "Occurences", which must match ViewKeys.HazOccView. With
            // Unity's default transient lifetime, each navigation builds a new instance, separate
            // from the one placed in the hazardous occurrences region below.
            _container.RegisterType(typeof(object), typeof(HazardousOccurrencesView), "HSEQManagerHazardousOccurencesView");
            _container.RegisterType(typeof(object), typeof(HazardousOccurrencesMaxView), "HSEQManagerHazardousOccurencesMaxView");
            _container.RegisterType(typeof(object), typeof(OfficeInspectionsODMaxView), "OfficeInspectionsODMaxView");
            _container.RegisterType(typeof(object), typeof(HSEQFSCrewAppraisalDetailsView), "HSEQFSCrewAppraisalDetailsView");
            _container.RegisterType(typeof(object), typeof(HSEQCrewPendingApprovalDetailsView), "HSEQCrewPendingApprovalDetailsView");
            _container.RegisterType(typeof(object), typeof(VesselStatusMaxView), "VesselStatusMaxView");
            _container.RegisterType(typeof(object), typeof(SafetyChartView), "SafetyChartView");
            _container.RegisterType(typeof(object), typeof(CultureComplianceChartView), "CultureComplianceChartView");
            _container.RegisterType(typeof(object), typeof(InspectionsChartView), "InspectionsChartView");
            // The key keeps the spelling "Campaing" so that it matches the ViewKeys constant of
            // the same name.
            _container.RegisterType(typeof(object), typeof(HSEQMgrDrillsAndCampaingActivitiesListView), "HSEQMgrDrillsAndCampaingActivitiesListView");
            // RegisterViewWithRegion makes Prism create the view and add it when a region of this
            // exact name appears, so the name must match the region declared in the dashboard's
            // XAML.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerOverviewRegion", typeof(OverviewView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerKpiRegion", typeof(KpiView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerTargetsRegion", typeof(TargetsView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerOilMajorVettingRegion", typeof(OilMajorVettingView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerHazOccRegion", typeof(HazardousOccurrencesView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerJobSafetyAnalysisRegion", typeof(JobSafetyAnalysisView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerWorkAndRestHoursRegion", typeof(WorkAndRestHoursView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerPortStateControlRegion", typeof(PortStateControlView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerVesselStatusRegion", typeof(VesselStatusView));
            // The same map view type goes into both the tile content region and the max content
            // region, and each region gets its own instance.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerVesselStatusContentRegion", typeof(VesselStatusMapView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerVesselStatusMaxContentRegion", typeof(VesselStatusMapView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagerRegs4ShipsContentRegion", typeof(FeedView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQMgrDrillsAndCampaignRegion", typeof(HSEQMgrDrillsAndCampaignActivitiesView));
            // These max views are placed directly into their regions rather than being reached by
            // navigation.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQManagementOfChangeRegion", typeof(ManagementOfChangeMaxView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQManager.HSEQCowDashboardDetailsRegion", typeof(ControlOfWorkDashboardMaxView));
        }
    }
}
