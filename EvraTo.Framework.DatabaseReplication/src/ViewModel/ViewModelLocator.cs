/*
 * Exposes the replication module's view models as static properties and resolves each one from a
 * Unity container on every read, so callers can reach them by property name. The static
 * constructor registers design-time services before any member is used. The container itself is
 * fetched from the common service locator on first use and then cached for the process. Nothing
 * here registers the view models, so a property works only if the container has a registration for
 * its type or can build the type itself. The lifetime of what a read returns is decided by that
 * registration, not by this class.
 */
namespace EvraTo.Framework.DatabaseReplication.ViewModel
{
    using CommonServiceLocator;
    using Unity;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ApplicationTracking;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DataTracker;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DatabaseHealthRecord;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord.Rules;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ImportExportDocumentTracking;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.NewRecordHistory;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.PackageTracking;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ReleaseVersionHistory;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.RunningProcessTrace;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.VesselDashboard;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping;
    using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile;

    /// <summary>
    /// Defines the <see cref="ViewModelLocator" />
    /// </summary>
    public static class ViewModelLocator
    {
        #region Fields

        /// <summary>
        /// Defines the _container
        /// </summary>
        private static IUnityContainer _container;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes static members of the <see cref="ViewModelLocator"/> class.
        /// </summary>
        static ViewModelLocator()
        {
            // Runs once, before the first access to any member of this class, so design-time
            // services are registered before Container is first read.
            ServiceRegistry.RegisterDesignTimeServices();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the Container
        /// </summary>
        private static IUnityContainer Container
        {
            // Fetched lazily rather than in the static constructor, so ServiceLocator.Current only
            // has to be set by the time the first property is read. The first container obtained
            // is kept for the rest of the process, even if the locator later points elsewhere.
            get { return _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>()); }
        }


        /// <summary>
        /// Gets the Start
        /// </summary>
        public static DatabaseReplicationStartViewModel Start
        {
            // Nothing is cached here. Under Unity's default transient lifetime, each read builds a
            // fresh view model unless the type was registered with a shared lifetime.
            get { return Container.Resolve<DatabaseReplicationStartViewModel>(); }
        }

        /// <summary>
        /// Gets the ControlRoomViewModel
        /// </summary>
        public static ControlRoomViewModel ControlRoomViewModel
        {
            // If Unity cannot construct the type, Resolve throws during the property read rather
            // than returning null.
            get { return Container.Resolve<ControlRoomViewModel>(); }
        }

        /// <summary>
        /// Gets the HubEventLogSearchList
        /// </summary>
        public static HubEventLogListViewModel HubEventLogSearchList
        {
            // The property name and the type differ: readers use HubEventLogSearchList while the
            // container is asked for HubEventLogListViewModel, so renaming one does not rename the
            // other.
            get { return Container.Resolve<HubEventLogListViewModel>(); }
        }

        /// <summary>
        /// Gets the VesselEventLogSearchList
        /// </summary>
        public static VesselEventLogListViewModel VesselEventLogSearchList
        {
            // Resolved independently of the hub list, so the two never share an instance through
            // this class.
            get { return Container.Resolve<VesselEventLogListViewModel>(); }
        }

        /// <summary>
        /// Gets the BackupDatabaseList
        /// </summary>
        public static BackupDatabaseViewModel BackupDatabaseList
        {
            // The name says list but the type is BackupDatabaseViewModel; anything reading the
            // property by name breaks if only the property is renamed.
            get { return Container.Resolve<BackupDatabaseViewModel>(); }
        }

        /// <summary>
        /// Gets the FailedRecordSearchList
        /// </summary>
        public static FailedRecordListViewModel FailedRecordSearchList
        {
            // FailedRecordSearchList maps to FailedRecordListViewModel, following the same
            // search-list naming as the event logs.
            get { return Container.Resolve<FailedRecordListViewModel>(); }
        }

        /// <summary>
        /// Gets the FieldRelationshipList
        /// </summary>
        public static FieldRelationshipListViewModel FieldRelationshipList
        {
            // The type comes from the Setup.FieldRelationship namespace imported at the top.
            get { return Container.Resolve<FieldRelationshipListViewModel>(); }
        }

        /// <summary>
        /// Gets the DatabaseHealthRecordsList
        /// </summary>
        public static DBHealthRecordViewModel DatabaseHealthRecordsList
        {
            // DatabaseHealthRecordsList resolves DBHealthRecordViewModel, so searching for either
            // name alone misses the other.
            get { return Container.Resolve<DBHealthRecordViewModel>(); }
        }

        /// <summary>
        /// Gets the RunningProcessList
        /// </summary>
        public static RunningProcessTraceViewModel RunningProcessList
        {
            // Like every property here, each read goes back to the container.
            get { return Container.Resolve<RunningProcessTraceViewModel>(); }
        }

        /// <summary>
        /// Gets the SiteWisePackageList
        /// </summary>
        public static SiteWisePackageHubViewModel SiteWisePackageList
        {
            // The type is SiteWisePackageHubViewModel, while its namespace is spelled
            // SiteWisePackagesHUB.
            get { return Container.Resolve<SiteWisePackageHubViewModel>(); }
        }

        /// <summary>
        /// Gets the NewRecordHistoryList
        /// </summary>
        public static NewRecordHistoryViewModel NewRecordHistoryList
        {
            // A caller that holds an instance should not expect a later read to return the same
            // object unless the registration makes it shared.
            get { return Container.Resolve<NewRecordHistoryViewModel>(); }
        }

        /// <summary>
        /// Gets the VesselDashboard
        /// </summary>
        public static VesselDashboardViewModel VesselDashboard
        {
            // The property drops the ViewModel suffix of its type, as several others here do.
            get { return Container.Resolve<VesselDashboardViewModel>(); }
        }

        /// <summary>
        /// Gets the TableFieldMappingList
        /// </summary>
        public static TableAndFieldMappingViewModel TableFieldMappingList
        {
            // TableFieldMappingList maps to TableAndFieldMappingViewModel from
            // Setup.TableAndFieldMapping.
            get { return Container.Resolve<TableAndFieldMappingViewModel>(); }
        }

        /// <summary>
        /// Gets the ManageSiteSearchList
        /// </summary>
        public static ManageSiteListViewModel ManageSiteSearchList
        {
            // ManageSiteSearchList maps to ManageSiteListViewModel.
            get { return Container.Resolve<ManageSiteListViewModel>(); }
        }

        /// <summary>
        /// Gets the AddVesselForReplication
        /// </summary>
        public static AddVesselForReplicationWizardViewModel AddVesselForReplication
        {
            // Under a transient lifetime, each read gives the wizard a fresh instance with none of
            // the earlier state.
            get { return Container.Resolve<AddVesselForReplicationWizardViewModel>(); }
        }

        /// <summary>
        /// Gets the VesselProfileList
        /// </summary>
        public static VesselProfileListViewModel VesselProfileList
        {
            // The type comes from the Setup.VesselProfile namespace.
            get { return Container.Resolve<VesselProfileListViewModel>(); }
        }

        /// <summary>
        /// Gets the ApplicationTrackingList
        /// </summary>
        public static ApplicationTrackingViewModel ApplicationTrackingList
        {
            // ApplicationTrackingList maps to ApplicationTrackingViewModel without the List in its
            // type name.
            get { return Container.Resolve<ApplicationTrackingViewModel>(); }
        }

        /// <summary>
        /// Gets the PackageTrackingList
        /// </summary>
        public static PackageTrackingListingViewModel PackageTrackingList
        {
            // PackageTrackingList maps to PackageTrackingListingViewModel, which says Listing
            // rather than List.
            get { return Container.Resolve<PackageTrackingListingViewModel>(); }
        }

        /// <summary>
        /// Gets the DataTrackerViewModel
        /// </summary>
        public static DataTrackerViewModel DataTrackerViewModel
        {
            // Here the property name and the type name are the same.
            get { return Container.Resolve<DataTrackerViewModel>(); }
        }

        /// <summary>
        /// Gets the ImportExportDocumentTracking
        /// </summary>
        public static ImportExportDocumentTrackingViewModel ImportExportDocumentTracking
        {
            // The property drops the ViewModel suffix of its type.
            get { return Container.Resolve<ImportExportDocumentTrackingViewModel>(); }
        }

        /// <summary>
        /// Gets the FailedRecordRulesModel
        /// </summary>
        public static FailedRecordRulesViewModel FailedRecordRulesModel
        {
            // The rules list and the add-edit view model below are resolved separately, so data
            // passed between them has to go through something other than this class.
            get { return Container.Resolve<FailedRecordRulesViewModel>(); }
        }

        /// <summary>
        /// Gets the AddEditFailedRecordRulesModel
        /// </summary>
        public static AddEditFailedRecordRulesViewModel AddEditFailedRecordRulesModel
        {
            // The property ends in Model while the type ends in ViewModel.
            get { return Container.Resolve<AddEditFailedRecordRulesViewModel>(); }
        }

        /// <summary>
        /// Gets the EventLogsRulesModel
        /// </summary>
        public static EventLogsRulesViewModel EventLogsRulesModel
        {
            // The event-log rules use the same pairing as the failed-record rules: this property
            // for the list, the next for add and edit.
            get { return Container.Resolve<EventLogsRulesViewModel>(); }
        }

        /// <summary>
        /// Gets the AddEditEventLogsRulesModel
        /// </summary>
        public static AddEditEventLogsRulesViewModel AddEditEventLogsRulesModel
        {
            // Resolved separately from EventLogsRulesModel, and no link between them is set up
            // here.
            get { return Container.Resolve<AddEditEventLogsRulesViewModel>(); }
        }

        /// <summary>
        /// Gets the ReleaseVersionHistoryModel
        /// </summary>
        public static ReleaseVersionHistoryViewModel ReleaseVersionHistoryModel
        {
            // The release version history list follows the same list plus add-edit pairing as the
            // rule screens.
            get { return Container.Resolve<ReleaseVersionHistoryViewModel>(); }
        }

        /// <summary>
        /// Gets the AddEditReleaseVersionHistoryModel
        /// </summary>
        public static AddEditReleaseVersionHistoryViewModel AddEditReleaseVersionHistoryModel
        {
            // The add-edit counterpart is resolved independently of the list above.
            get { return Container.Resolve<AddEditReleaseVersionHistoryViewModel>(); }
        }

        /// <summary>
        /// Gets the ManageSupportIssuesListViewModel
        /// </summary>
        public static ManageSupportIssuesListViewModel ManageSupportIssuesListViewModel
        {
            // The type comes from the Monitoring.ManageSupportIssues namespace.
            get { return Container.Resolve<ManageSupportIssuesListViewModel>(); }
        }

        /// <summary>
        /// Gets the SupportIssueSupportRemarksViewModel
        /// </summary>
        public static SupportIssueSupportRemarksViewModel SupportIssueSupportRemarksViewModel
        {
            // Resolved on each read, with no link here to the support issue list above.
            get { return Container.Resolve<SupportIssueSupportRemarksViewModel>(); }
        }

        /// <summary>
        /// Gets the CertificatesOnVesselStartViewModel
        /// </summary>
        public static CertificatesOnVesselStartViewModel CertificatesOnVesselStartViewModel
        {
            // A new view model needs a property of the same shape here and, if its namespace is
            // new, a matching using directive at the top.
            get { return Container.Resolve<CertificatesOnVesselStartViewModel>(); }
        }

        #endregion Properties
    }
}
