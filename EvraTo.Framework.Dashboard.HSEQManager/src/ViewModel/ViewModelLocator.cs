/*
 * Gives the dashboard a single place to get its view models: each static property asks a Unity
 * container for one view-model type, and Cleanup hands most of those same types back to the
 * container's Teardown. The static constructor registers design-time services once, before any
 * property or Cleanup can run. The container is not passed in; it is fetched from the common
 * service locator the first time it is needed and then kept for every later call. Whether two
 * reads of one property return the same object is decided by how that type was registered, not by
 * this class.
 */
using GalaSoft.MvvmLight.Threading;
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Calendar;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.Chart;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Activities.List;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.COW;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.CrewAppraisal;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.CrewPendingApproval;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.DrillsAndCampaign;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.HazOcc;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.JSA;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.MOC;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeInspectionsOD;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OfficeSafetyAnalysis;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.OMV;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.PortStateControl;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRest;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.WorkAndRestHours;
using OilMajorVetting = EvraTo.Framework.Common.Model.Dashboards.HSEQManager.OilMajorVetting;
using PortStateControl = EvraTo.Framework.Common.Model.Dashboards.HSEQManager.PortStateControl;

namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel
{
    /// <summary>
    ///     This class contains static references to all the view models in the
    ///     application 
    /// </summary>
    internal class ViewModelLocator
    {
        /// <summary>
        /// Cached container, null until Container is first read. Every property and Cleanup goes
        /// through Container rather than this field, so nothing here is ever used before it is
        /// filled.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// A static constructor runs at most once per app domain, and before the first access to
        /// any static member. The design-time registration below therefore happens before the first
        /// property read or Cleanup call, whichever comes first.
        /// </summary>
        static ViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// On the first read, ServiceLocator.Current must already be set and able to return an
        /// IUnityContainer, or every property fails. The result is stored in _container, so later
        /// reads reuse it even if the locator is replaced afterwards. Only a null result would
        /// cause the lookup to be repeated on the next read.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());

        /// <summary>
        ///     Gets the Start view model
        /// </summary>
        public static StartViewModel Start => Unity.UnityContainerExtensions.Resolve<StartViewModel>(Container);



        /// <summary>
        /// Every property follows this pattern: a new Resolve call on each read, with no caching in
        /// this class. The static call on UnityContainerExtensions is the same call as
        /// Container.Resolve&lt;T&gt;() written in full. With a singleton-style registration,
        /// repeated reads return one instance; with a transient one, each read builds a new view
        /// model.
        /// </summary>
        public static ActivitiesViewModel Activities => Unity.UnityContainerExtensions.Resolve<ActivitiesViewModel>(Container);
        public static ActivitiesChartViewModel ActivitiesChart => Unity.UnityContainerExtensions.Resolve<ActivitiesChartViewModel>(Container);
        public static KpiViewModel Kpi => Unity.UnityContainerExtensions.Resolve<KpiViewModel>(Container);
        public static CultureComplianceChartViewModel CultureComplianceChart => Unity.UnityContainerExtensions.Resolve<CultureComplianceChartViewModel>(Container);
        public static InspectionsChartViewModel InspectionsChart => Unity.UnityContainerExtensions.Resolve<InspectionsChartViewModel>(Container);
        public static SafetyChartViewModel SafetyChart => Unity.UnityContainerExtensions.Resolve<SafetyChartViewModel>(Container);
        public static ActivitiesListViewModel ActivitiesList => Unity.UnityContainerExtensions.Resolve<ActivitiesListViewModel>(Container);
        public static ActivitiesCalendarViewModel ActivitiesCalendar => Unity.UnityContainerExtensions.Resolve<ActivitiesCalendarViewModel>(Container);

       
        public static FSCrewAppraisalDetailsViewModel FSCrewAppraisal => Unity.UnityContainerExtensions.Resolve<FSCrewAppraisalDetailsViewModel>(Container);

        public static OfficeInspectionsODMaxViewModel OfficeInspectionsODMax => Unity.UnityContainerExtensions.Resolve<OfficeInspectionsODMaxViewModel>(Container);
        /// <summary>
        /// The property takes the name of the OilMajorVetting using alias. Within this class the
        /// simple name therefore binds to this property.
        /// </summary>
        public static OilMajorVettingViewModel OilMajorVetting => Unity.UnityContainerExtensions.Resolve<OilMajorVettingViewModel>(Container);

        public static WorkAndRestHoursViewModel WorkAndRestHours => Unity.UnityContainerExtensions.Resolve<WorkAndRestHoursViewModel>(Container);

        public static HazardousOccurrencesMaxViewModel HazardousOccurrencesMax => Unity.UnityContainerExtensions.Resolve<HazardousOccurrencesMaxViewModel>(Container);

        public static HazardousOccurrencesViewModel HazardousOccurrences => Unity.UnityContainerExtensions.Resolve<HazardousOccurrencesViewModel>(Container);
        public static CrewMaxViewModel CrewMax => Unity.UnityContainerExtensions.Resolve<CrewMaxViewModel>(Container);
        public static CertificatesMaxViewModel CertificatesMax => Unity.UnityContainerExtensions.Resolve<CertificatesMaxViewModel>(Container);

        public static OverviewViewModel Overview => Unity.UnityContainerExtensions.Resolve<OverviewViewModel>(Container);

        public static VesselStatusViewModel VesselStatus => Unity.UnityContainerExtensions.Resolve<VesselStatusViewModel>(Container);

        public static VesselStatusTimelineViewModel VesselStatusTimeline => Unity.UnityContainerExtensions.Resolve<VesselStatusTimelineViewModel>(Container);

        public static VesselStatusMapViewModel VesselStatusMap => Unity.UnityContainerExtensions.Resolve<VesselStatusMapViewModel>(Container);

        public static VesselStatusMaxViewModel VesselStatusMax => Unity.UnityContainerExtensions.Resolve<VesselStatusMaxViewModel>(Container);

        public static VesselReplicationMaxViewModel VesselReplicationMax => Unity.UnityContainerExtensions.Resolve<VesselReplicationMaxViewModel>(Container);

        public static JobSafetyAnalysisMaxViewModel JobSafetyAnalysisMax => Unity.UnityContainerExtensions.Resolve<JobSafetyAnalysisMaxViewModel>(Container);

        public static OfficeSafetyAnalysisMaxViewModel OfficeSafetyAnalysisMax => Unity.UnityContainerExtensions.Resolve<OfficeSafetyAnalysisMaxViewModel>(Container);
        public static JobSafetyAnalysisViewModel JobSafetyAnalysis => Unity.UnityContainerExtensions.Resolve<JobSafetyAnalysisViewModel>(Container);

        public static PortStateControlViewModel PortStateControl => Unity.UnityContainerExtensions.Resolve<PortStateControlViewModel>(Container);


        public static TargetsViewModel Targets => Unity.UnityContainerExtensions.Resolve<TargetsViewModel>(Container);

        public static FeedViewModel Feed => Unity.UnityContainerExtensions.Resolve<FeedViewModel>(Container);

        public static TargetsMaxViewModel TargetsMax => Unity.UnityContainerExtensions.Resolve<TargetsMaxViewModel>(Container);

        public static WorkAndRestDetailsViewModel WorkAndRestDetails => Unity.UnityContainerExtensions.Resolve<WorkAndRestDetailsViewModel>(Container);

        public static HSEQMgrDrillsAndCampaignActivitiesViewModel HSEQMgrDrillsAndCampaignActivities => Unity.UnityContainerExtensions.Resolve<HSEQMgrDrillsAndCampaignActivitiesViewModel>(Container);

        /// <summary>
        /// The property has the same name as its type. C# accepts this, and in a value position
        /// such as the Teardown argument in Cleanup, the name binds to this property.
        /// </summary>
        public static ManagementOfChangeMaxViewModel ManagementOfChangeMaxViewModel => Unity.UnityContainerExtensions.Resolve<ManagementOfChangeMaxViewModel>(Container);

        public static CrewPendingApprovalDetailsViewModel CrewPendingApproval => Unity.UnityContainerExtensions.Resolve<CrewPendingApprovalDetailsViewModel>(Container);

        /// <summary>
        /// The declaration is split over two lines. The property name keeps the spelling
        /// "Campaing", and the Teardown call in Cleanup uses that same spelling.
        /// </summary>
        public static HSEQMgrDrillsAndCampaingActivitiesListViewModel
            HSEQMgrDrillsAndCampaingActivitiesList => Unity.UnityContainerExtensions.Resolve<HSEQMgrDrillsAndCampaingActivitiesListViewModel>(Container);
        public static ControlOfWorkDashboardMaxViewModel ControlOfWorkDashboardMaxView => Unity.UnityContainerExtensions.Resolve<ControlOfWorkDashboardMaxViewModel>(Container);

        /// <summary>
        ///     Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
            // Each step checks IsRegistered first because Unity can build an unregistered concrete
            // class on Resolve. Without the check, reading the property would construct a
            // brand-new view model just to tear it down. When the type is registered, the property
            // read resolves it again, so whether Teardown gets the instance the view used depends
            // on that registration's lifetime. For example, a transient ActivitiesViewModel would
            // be built fresh here and then torn down.
            if (Unity.UnityContainerExtensions.IsRegistered<ActivitiesViewModel>(Container)) Container.Teardown(Activities);
            if (Unity.UnityContainerExtensions.IsRegistered<ActivitiesChartViewModel>(Container)) Container.Teardown(ActivitiesChart);
            if (Unity.UnityContainerExtensions.IsRegistered<KpiViewModel>(Container)) Container.Teardown(Kpi);
            if (Unity.UnityContainerExtensions.IsRegistered<CultureComplianceChartViewModel>(Container)) Container.Teardown(CultureComplianceChart);
            if (Unity.UnityContainerExtensions.IsRegistered<InspectionsChartViewModel>(Container)) Container.Teardown(InspectionsChart);
            if (Unity.UnityContainerExtensions.IsRegistered<SafetyChartViewModel>(Container)) Container.Teardown(SafetyChart);
            if (Unity.UnityContainerExtensions.IsRegistered<ActivitiesListViewModel>(Container)) Container.Teardown(ActivitiesList);
            if (Unity.UnityContainerExtensions.IsRegistered<ActivitiesCalendarViewModel>(Container)) Container.Teardown(ActivitiesCalendar);
            // Same check-then-teardown pattern as the one-line steps above, written with braces.
            // The behaviour does not differ.
            if (Unity.UnityContainerExtensions.IsRegistered<FSCrewAppraisalDetailsViewModel>(Container))
            {
                Container.Teardown(FSCrewAppraisal);
            }

            if (Unity.UnityContainerExtensions.IsRegistered<OfficeInspectionsODMaxViewModel>(Container))
            {
                Container.Teardown(OfficeInspectionsODMax);
            }

            // OilMajorVetting here is the property, not the alias, so an OilMajorVettingViewModel
            // is resolved and torn down.
            if (Unity.UnityContainerExtensions.IsRegistered<OilMajorVettingViewModel>(Container)) Container.Teardown(OilMajorVetting);

            if (Unity.UnityContainerExtensions.IsRegistered<WorkAndRestHoursViewModel>(Container)) Container.Teardown(WorkAndRestHours);

            if (Unity.UnityContainerExtensions.IsRegistered<HazardousOccurrencesMaxViewModel>(Container)) Container.Teardown(HazardousOccurrencesMax);
            if (Unity.UnityContainerExtensions.IsRegistered<HazardousOccurrencesViewModel>(Container)) Container.Teardown(HazardousOccurrences);
            if (Unity.UnityContainerExtensions.IsRegistered<CrewMaxViewModel>(Container)) Container.Teardown(CrewMax);
            if (Unity.UnityContainerExtensions.IsRegistered<CertificatesMaxViewModel>(Container)) Container.Teardown(CertificatesMax);

            if (Unity.UnityContainerExtensions.IsRegistered<OverviewViewModel>(Container)) Container.Teardown(Overview);

            if (Unity.UnityContainerExtensions.IsRegistered<VesselStatusViewModel>(Container)) Container.Teardown(VesselStatus);

            if (Unity.UnityContainerExtensions.IsRegistered<VesselStatusTimelineViewModel>(Container)) Container.Teardown(VesselStatusTimeline);

            if (Unity.UnityContainerExtensions.IsRegistered<VesselStatusMapViewModel>(Container)) Container.Teardown(VesselStatusMap);

            if (Unity.UnityContainerExtensions.IsRegistered<VesselStatusMaxViewModel>(Container)) Container.Teardown(VesselStatusMax);

            if (Unity.UnityContainerExtensions.IsRegistered<VesselReplicationMaxViewModel>(Container)) Container.Teardown(VesselReplicationMax);

            if (Unity.UnityContainerExtensions.IsRegistered<JobSafetyAnalysisMaxViewModel>(Container)) Container.Teardown(JobSafetyAnalysisMax);
            if (Unity.UnityContainerExtensions.IsRegistered<JobSafetyAnalysisViewModel>(Container)) Container.Teardown(JobSafetyAnalysis);
            // As with OilMajorVetting, PortStateControl here resolves the
            // PortStateControlViewModel property rather than the namespace alias.
            if (Unity.UnityContainerExtensions.IsRegistered<PortStateControlViewModel>(Container)) Container.Teardown(PortStateControl);
            if (Unity.UnityContainerExtensions.IsRegistered<TargetsViewModel>(Container)) Container.Teardown(Targets);
            if (Unity.UnityContainerExtensions.IsRegistered<TargetsMaxViewModel>(Container)) Container.Teardown(TargetsMax);


            // The steps are independent and run in the order written. If any Resolve or Teardown
            // throws, the steps after it are skipped, and the exception leaves Cleanup.
            if (Unity.UnityContainerExtensions.IsRegistered<WorkAndRestDetailsViewModel>(Container))
            {
                Container.Teardown(WorkAndRestDetails);
            }
            if (Unity.UnityContainerExtensions.IsRegistered<CrewPendingApprovalDetailsViewModel>(Container))
            {
                Container.Teardown(CrewPendingApproval);
            }
            if (Unity.UnityContainerExtensions.IsRegistered<HSEQMgrDrillsAndCampaignActivitiesViewModel>(Container))
            {
                Container.Teardown(HSEQMgrDrillsAndCampaignActivities);
            }

            if (Unity.UnityContainerExtensions.IsRegistered<HSEQMgrDrillsAndCampaingActivitiesListViewModel>(Container))
            {
                Container.Teardown(HSEQMgrDrillsAndCampaingActivitiesList);
            }

            if (Unity.UnityContainerExtensions.IsRegistered<FeedViewModel>(Container))
            {
                Container.Teardown(Feed);
            }            
            if (Unity.UnityContainerExtensions.IsRegistered<ManagementOfChangeMaxViewModel>(Container))
            {
                // The argument is the property ManagementOfChangeMaxViewModel, not the type of the
                // same name. It is therefore a resolved instance.
                Container.Teardown(ManagementOfChangeMaxViewModel);
            }
            if (Unity.UnityContainerExtensions.IsRegistered<ControlOfWorkDashboardMaxViewModel>(Container))
            {
                // The property name here ends in MaxView, not MaxViewModel, while the IsRegistered
                // check above uses the full type name ControlOfWorkDashboardMaxViewModel.
                Container.Teardown(ControlOfWorkDashboardMaxView);
            }
        }

    }
}
