/*
 * Gives views a fixed set of static properties, each returning a dashboard view model that a Unity
 * container builds or fetches. The static constructor first registers design-time services. The
 * Container property then pulls the container from CommonServiceLocator on first use and keeps it
 * in a static field that every property and Cleanup read through. So ServiceLocator.Current must
 * be able to supply an IUnityContainer before the first property is read, though not before the
 * class loads. Cleanup walks most of the same properties, resolving each registered type once more
 * and handing the result to the container's Teardown.
 */
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using Unity;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Calendar;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Chart;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.List;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewAppraisal;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.CrewPendingApproval;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.DrillsAndCampaign;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.HazOcc;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Performance;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Regs4Ships;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Certificates;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.VesselStatus;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.OfficeSafetyAnalysis;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.WorkAndRest;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.COW;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel
{
    /// <summary>
    /// Exposes dashboard view models as static properties so views can bind to them; each property
    /// resolves from the Unity container on every read.
    /// </summary>
    class ViewModelLocator
    {
        /// <summary>
        /// Cached after the first access to Container, so later changes to ServiceLocator.Current
        /// are not picked up.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Runs once, before the first static member is used, so design-time services are
        /// registered before any property resolves a view model.
        /// </summary>
        static ViewModelLocator()
        {
            // Register design-time services
            ServiceRegistry.RegisterDesignTimeServices();
        }

        /// <summary>
        /// Every public member reaches Unity through this property, so whichever of them runs first
        /// does the lookup, and all later reads, including those in Cleanup, share that one
        /// container.
        /// </summary>
        private static IUnityContainer Container
        {
            // If GetInstance throws, the assignment never happens and _container stays null, so
            // the next read tries the lookup again instead of keeping a failed result.
            get
            {
                // Resolved lazily rather than in the static constructor, so the service locator
                // only has to be set up by the time a property is first read.
                return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        /// <summary>
        /// Each getter calls Resolve, so whether two reads give the same instance depends on the
        /// lifetime the type was registered with.
        /// </summary>
        public static StartViewModel Start
        {
            // Like every property below, this getter keeps no copy of its own and makes one
            // Resolve call per read, so a binding that reads it again can receive a new object
            // when the type uses Unity's default transient lifetime.
            get
            {
                // StartViewModel is a concrete class, so Unity can build it even without an
                // explicit registration by picking a constructor and resolving that constructor's
                // parameters from the container; a failure in any of them surfaces here as this
                // getter's exception.
                return Container.Resolve<StartViewModel>();
            }
        }
        public static FeedViewModel Feed
        {
            get
            {
                return Container.Resolve<FeedViewModel>();
            }
        }
       
        public static ActivitiesViewModel Activities
        {
            get
            {
                return Container.Resolve<ActivitiesViewModel>();
            }
        }
        public static ActivitiesChartViewModel ActivitiesChart
        {
            get
            {
                return Container.Resolve<ActivitiesChartViewModel>();
            }
        }
        public static HSEQActivitiesListViewModel ActivitiesList
        {
            get
            {
                return Container.Resolve<HSEQActivitiesListViewModel>();
            }
        }
        public static ActivitiesCalendarViewModel ActivitiesCalendar
        {
            get
            {
                return Container.Resolve<ActivitiesCalendarViewModel>();
            }
        }
        public static HazardousOccurrencesViewModel HazardousOccurrences
        {
            get
            {
                return Container.Resolve<HazardousOccurrencesViewModel>();
            }
        }
        public static FSCrewAppraisalDetailsViewModel FSCrewAppraisal
        {
            get
            {
                return Container.Resolve<FSCrewAppraisalDetailsViewModel>();
            }
        }
        public static CrewPendingApprovalDetailsViewModel CrewPendingApproval
        {
            get
            {
                return Container.Resolve<CrewPendingApprovalDetailsViewModel>();
            }
        }
        public static HazardousOccurrencesMaxViewModel HazardousOccurrencesMax
        {
            get
            {
                return Container.Resolve<HazardousOccurrencesMaxViewModel>();
            }
        }
        public static OverviewViewModel Overview
        {
            get
            {
                return Container.Resolve<OverviewViewModel>();
            }
        }
        public static VesselStatusViewModel VesselStatus
        {
            get
            {
                return Container.Resolve<VesselStatusViewModel>();
            }
        }
        /// <summary>
        /// VesselStatus and its Timeline, Map and Max variants are four separate types, each
        /// resolved on its own; nothing in this class links their instances or passes data between
        /// them.
        /// </summary>
        public static VesselStatusTimelineViewModel VesselStatusTimeline
        {

            get
            {
                return Container.Resolve<VesselStatusTimelineViewModel>();
            }
        }
        public static VesselStatusMapViewModel VesselStatusMap
        {

            get
            {
                return Container.Resolve<VesselStatusMapViewModel>();
            }
        }
        public static VesselStatusMaxViewModel VesselStatusMax
        {

            get
            {
                return Container.Resolve<VesselStatusMaxViewModel>();
            }
        }
        /// <summary>
        /// This property and the two after it resolve interfaces rather than classes. Unity cannot
        /// build an interface by itself, so each one needs a mapping to a concrete type in the
        /// container, or the getter throws.
        /// </summary>
        public static IXMETORJobSafetyAnalysisMaxViewModel JobSafetyAnalysisMax
        {
            get
            {
                return Container.Resolve<IXMETORJobSafetyAnalysisMaxViewModel>();
            }
        }
        public static IXMETOROfficeSafetyAnalysisMaxViewModel OfficeSafetyAnalysisMax
        {
            get
            {
                return Container.Resolve<IXMETOROfficeSafetyAnalysisMaxViewModel>();
            }
        }
        public static IXMETORJobSafetyAnalysisViewModel JobSafetyAnalysis
        {
            get
            {
                return Container.Resolve<IXMETORJobSafetyAnalysisViewModel>();
            }
        }
        public static HSEQWorkAndRestDetailsViewModel WorkAndRestDetails
        {

            get
            {
                return Container.Resolve<HSEQWorkAndRestDetailsViewModel>();
            }
        }
        public static HSEQWorkAndRestHoursViewModel WorkAndRestHours
        {

            get
            {
                return Container.Resolve<HSEQWorkAndRestHoursViewModel>();
            }
        }
        public static PerformanceSummaryDetailsViewModel Performance
        {

            get
            {
                return Container.Resolve<PerformanceSummaryDetailsViewModel>();
            }
        }
        public static HSEQDrillsAndCampaignActivitiesViewModel HSEQDrillsAndCampaignActivities
        {

            get
            {
                return Container.Resolve<HSEQDrillsAndCampaignActivitiesViewModel>();
            }
        }
        /// <summary>
        /// HSEQDrillsAndCampaingActivitiesList and HSEQDrillsAndCampaignActivities above are two
        /// distinct types, resolved independently here and given separate checks in Cleanup.
        /// </summary>
        public static HSEQDrillsAndCampaingActivitiesListViewModel HSEQDrillsAndCampaingActivitiesList
        {

            get
            {
                return Container.Resolve<HSEQDrillsAndCampaingActivitiesListViewModel>();
            }
        }
        public static CertificatesMaxViewModel CertificatesMax
        {

            get
            {
                return Container.Resolve<CertificatesMaxViewModel>();
            }
        }
        /// <summary>
        /// Bindings refer to the property name, so ManagementOfChangeMaxViewModel and
        /// ControlOfWorkDashboardMaxView below are the names a view must use, not the names of the
        /// types they return.
        /// </summary>
        public static HSEQManagementOfChangeMaxViewModel ManagementOfChangeMaxViewModel
        {

            get
            {
                return Container.Resolve<HSEQManagementOfChangeMaxViewModel>();
            }
        }
        public static MarineControlOfWorkDashboardMaxViewModel ControlOfWorkDashboardMaxView
        {

            get
            {
                return Container.Resolve<MarineControlOfWorkDashboardMaxViewModel>();
            }
        }
        /// <summary>
        /// Tears down each registered view model. Each getter resolves again here, so Teardown gets
        /// whatever instance the container hands out now. That is the shared instance only when the
        /// type was registered with a shared lifetime.
        /// </summary>
        public static void Cleanup()
        {
            // The IsRegistered check skips types this container never registered, so only
            // registered tiles are resolved for teardown.
            if (Container.IsRegistered<ActivitiesViewModel>()) Container.Teardown(Activities);
            // IsRegistered looks only at explicit registrations. A concrete view model that its
            // property can still build without one, as StartViewModel can above, fails this test
            // and is skipped even while a view is using it.
            if (Container.IsRegistered<ActivitiesChartViewModel>()) Container.Teardown(ActivitiesChart);
            if (Container.IsRegistered<HSEQActivitiesListViewModel>()) Container.Teardown(ActivitiesList);
            if (Container.IsRegistered<ActivitiesCalendarViewModel>()) Container.Teardown(ActivitiesCalendar);
            if (Container.IsRegistered<HazardousOccurrencesMaxViewModel>()) Container.Teardown(HazardousOccurrencesMax);
            if (Container.IsRegistered<OverviewViewModel>()) Container.Teardown(Overview);
            if (Container.IsRegistered<VesselStatusViewModel>()) Container.Teardown(VesselStatus);
            if (Container.IsRegistered<VesselStatusTimelineViewModel>()) Container.Teardown(VesselStatusTimeline);
            if (Container.IsRegistered<VesselStatusMapViewModel>()) Container.Teardown(VesselStatusMap);
            if (Container.IsRegistered<VesselStatusMaxViewModel>()) Container.Teardown(VesselStatusMax);
            // For these interface entries, IsRegistered checks the interface mapping, and Teardown
            // receives the mapped concrete instance that the getter returns.
            if (Container.IsRegistered<IXMETORJobSafetyAnalysisMaxViewModel>()) Container.Teardown(JobSafetyAnalysisMax);
            if (Container.IsRegistered<IXMETOROfficeSafetyAnalysisMaxViewModel>()) Container.Teardown(OfficeSafetyAnalysisMax);
            if (Container.IsRegistered<IXMETORJobSafetyAnalysisViewModel>()) Container.Teardown(JobSafetyAnalysis);
            if (Container.IsRegistered<HSEQWorkAndRestDetailsViewModel>()) Container.Teardown(WorkAndRestDetails);
            // The Performance property resolves PerformanceSummaryDetailsViewModel, which is why
            // the check names that type rather than anything matching the property.
            if (Container.IsRegistered<PerformanceSummaryDetailsViewModel>()) Container.Teardown(Performance);
            // Start is not in this list, and neither is HazardousOccurrences or the other
            // properties missing from it. Cleanup never tears them down.
            if (Container.IsRegistered<HSEQDrillsAndCampaignActivitiesViewModel>())
            {
                // Each remaining check uses the same two steps as the one-line forms above; the
                // braces change nothing about order or behaviour.
                Container.Teardown(HSEQDrillsAndCampaignActivities);
            }
            if (Container.IsRegistered<HSEQDrillsAndCampaingActivitiesListViewModel>())
            {
                Container.Teardown(HSEQDrillsAndCampaingActivitiesList);
            }
            if (Container.IsRegistered<FSCrewAppraisalDetailsViewModel>())
            {
                Container.Teardown(FSCrewAppraisal);
            }
            if (Container.IsRegistered<CrewPendingApprovalDetailsViewModel>())
            {
                Container.Teardown(CrewPendingApproval);
            }
            if (Container.IsRegistered<HSEQWorkAndRestHoursViewModel>())
            {
                Container.Teardown(WorkAndRestHours);
            }
            // Feed is torn down after the crew and work-and-rest entries, since these statements
            // run strictly in the order written and that sequence is the only teardown order there
            // is.
            if (Container.IsRegistered<FeedViewModel>())
            {
                Container.Teardown(Feed);
            }
            if (Container.IsRegistered<CertificatesMaxViewModel>())
            {
                Container.Teardown(CertificatesMax);
            }
            if (Container.IsRegistered<HSEQManagementOfChangeMaxViewModel>())
            {
                Container.Teardown(ManagementOfChangeMaxViewModel);
            }

            if (Container.IsRegistered<MarineControlOfWorkDashboardMaxViewModel>())
            {
                // If a Resolve or Teardown call anywhere in this method throws, the checks after
                // it never run, so the view models later in the list are left without teardown.
                Container.Teardown(ControlOfWorkDashboardMaxView);
            }
        }
    }

}
