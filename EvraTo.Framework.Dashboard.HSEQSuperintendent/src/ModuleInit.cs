/*
 * Registers the HSEQ superintendent dashboard with the module infrastructure: it describes the
 * module, adds its start view, and wires the home dashboard's views into the Unity container and
 * Prism regions. RegisterHomeViews does two kinds of wiring. Named registrations let a view be
 * resolved as object by a string key, which is how Prism navigation looks views up.
 * RegisterViewWithRegion attaches a view type to a region name, so the view appears whenever a
 * region with that name is created. Region names and keys are compared as plain strings, so they
 * must match the strings used in XAML and navigation calls exactly.
 */
using Microsoft.Practices.Prism.Regions;
using Unity;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewAppraisal;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.CrewPendingApproval;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Overview;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Performance;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.OfficeSafetyAnalysis;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent
{
    public class ModuleInit : BaseModuleInit
    {
        #region Private Fields

        /// <summary>
        /// Set once by the constructor; RegisterHomeViews adds all of its named view registrations
        /// to this container.
        /// </summary>
        private IUnityContainer _container;

        #endregion Private Fields

        #region Public Constructors

        public ModuleInit(IUnityContainer container)
        {
            this._container = container;
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Describes the module with the key "HSEQSuperintendentDashboard", the same key
        /// RegisterViews passes for the start view, and an icon built from the resource key
        /// "VesselGeometry".
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("HSEQSuperintendentDashboard",
                   new ResourceIcon("VesselGeometry"),
                   false);
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Adds StartView under the module key, with its own view key
        /// "HSEQSuperintendentDashboardStartView", which is the string used to refer to this view.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<StartView>("HSEQSuperintendentDashboard", "HSEQSuperintendentDashboardStartView");
        }

        /// <summary>
        /// No lifetime manager is given to any of these registrations, so Unity builds a new view
        /// instance each time a name is resolved.
        /// </summary>
        protected override void RegisterHomeViews(IRegionManager regionManager)
        {
            // Maps object to the view type under a string key, and a navigation request must use
            // that key, not the class name. Several keys differ from their class names:
            // ActvitiesCalendarView is reached as "ActivitiesCalendarView" and
            // VesselStatusTimelineView as "VesselStatusTImeline". Registering the same key a
            // second time would replace the earlier mapping.
            _container.RegisterType(typeof(object), typeof(ActivitiesView), "ActivitiesView");
            _container.RegisterType(typeof(object), typeof(HazardousOccurrencesView), "HazardousOccurencesView");
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.HazardousOccurrencesMaxView), "MarineSuperintendentHazardousOccurencesMaxView");
            _container.RegisterType(typeof(object), typeof(VesselStatusView), "MarineSuperintendentVesselStatusView");
            _container.RegisterType(typeof(object), typeof(VesselStatusMaxView), "MarineSuperintendentVesselStatusMaxView");
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisView), "IXMETORJobSafetyAnalysisView");
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisMaxView), "IXMETORJobSafetyAnalysisMaxView");
            _container.RegisterType(typeof(object), typeof(IXMETOROfficeSafetyAnalysisMaxView), "IXMETOROfficeSafetyAnalysisMaxView");
            _container.RegisterType(typeof(object), typeof(HSEQPerformanceSummaryDetailsView), "HSEQPerformanceSummaryDetailsView");
            _container.RegisterType(typeof(object), typeof(FSCrewAppraisalDetailsView), "FSCrewAppraisalDetailsView");
            _container.RegisterType(typeof(object), typeof(CrewPendingApprovalDetailsView), "CrewPendingApprovalDetailsView");
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Certificates.MarineCertificatesMaxView), "MarineCertificatesMaxView");
            _container.RegisterType(typeof(object), typeof(ActivitiesChartView), "ActivitiesChartView");
            _container.RegisterType(typeof(object), typeof(HSEQActivitiesListView), "HSEQActivitiesListView");
            _container.RegisterType(typeof(object), typeof(ActvitiesCalendarView), "ActivitiesCalendarView");
            _container.RegisterType(typeof(object), typeof(VesselStatusMapView), "VesselStatusMapView");
            _container.RegisterType(typeof(object), typeof(VesselStatusTimelineView), "VesselStatusTImeline");
            _container.RegisterType(typeof(object), typeof(HSEQDrillsAndCampaignActivitiesView), "HSEQDrillsAndCampaignActivitiesView");
            _container.RegisterType(typeof(object), typeof(HSEQDrillsAndCampaingActivitiesListView), "HSEQDrillsAndCampaignActivitiesListView");
            _container.RegisterType(typeof(object), typeof(FeedView), "FeedView");
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.MOC.HSEQManagementOfChangeMaxView), "HSEQManagementOfChangeMaxView");
            _container.RegisterType(typeof(object), typeof(MarineControlOfWorkDashboardMaxView), "MarineControlOfWorkDashboardMaxView");
            // Prism keeps each region-name and type pair. When a region with that name is created
            // in the visual tree, it resolves the type and adds the view. If no loaded XAML
            // declares a region with that name, the view is never shown.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQOverviewRegion", typeof(OverviewView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.ActivitiesRegion", typeof(ActivitiesView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQHazOccRegion", typeof(HazardousOccurrencesView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQVesselStatusRegion", typeof(VesselStatusView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.JobSafetyAnalysisRegion", typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.IXMETORJobSafetyAnalysisView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQDrillsAndCampaignRegion", typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign.HSEQDrillsAndCampaignActivitiesView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.WorkAndRestHoursRegion", typeof(HSEQWorkAndRestHoursView));
            // One map view type serves both the vessel status content region and its Max content
            // region. Each region gets its own instance when it is created.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQVesselStatusContentRegion", typeof(VesselStatusMapView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQVesselStatusMaxContentRegion", typeof(VesselStatusMapView));
            // Registered by key for navigation. Unlike HSEQWorkAndRestHoursView above, it is not
            // attached to any region here.
            _container.RegisterType(typeof(object), typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.WorkAndRest.HSEQWorkAndRestDetailsView), "HSEQWorkAndRestDetailsView");
            // FeedView is both a named navigation target, registered above as "FeedView", and the
            // fixed content of the Regs4Ships region.
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQSuperintendentRegs4ShipsContentRegion", typeof(FeedView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQSuperintendentManagementOfChangeRegion", typeof(HSEQManagementOfChangeMaxView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQSuperintendentCertificatesContentRegion", typeof(MarineCertificatesMaxView));
            regionManager.RegisterViewWithRegion("Dashboard.HSEQSuperintendent.HSEQSuperintendentCowRegion", typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.View.COW.MarineControlOfWorkDashboardMaxView));
        }

        #endregion Public Methods
    }
}
