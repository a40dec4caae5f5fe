/*
 * Connects the database replication screens to the host framework. GetModuleInfo reports the
 * module's name and icon. RegisterViews passes each view class to the given module service, using
 * the module name "DatabaseReplication" and a key equal to the class name. Some calls pass only
 * the view type; others also pass the view model type that goes with it. The long using list lets
 * each registered view and view model type resolve, so dropping a namespace here stops the
 * matching line from compiling.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.DatabaseReplication.View;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.DataTracker;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.DatabaseHealthRecord;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.ApplicationTracking;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.ControlRoom;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.EventLogs.Rules;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord.Rules;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.ImportExportDocumentTracking;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.ManageSupportIssues;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.NewRecordHistory;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.PackageTracking;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.CertificatesOnVessel;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.ReleaseVersionHistory;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.Replication;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.RunningProcessTrace;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.SiteWisePackagesHUB;
using EvraTo.Framework.DatabaseReplication.View.Monitoring.VesselDashboard;
using EvraTo.Framework.DatabaseReplication.View.Setup.FieldRelationship;
using EvraTo.Framework.DatabaseReplication.View.Setup.ImportExportRequest;
using EvraTo.Framework.DatabaseReplication.View.Setup.ManageSite;
using EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities;
using EvraTo.Framework.DatabaseReplication.View.Setup.TableAndFieldMapping;
using EvraTo.Framework.DatabaseReplication.View.Setup.VesselProfile;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ApplicationTracking;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ControlRoom;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.DataTracker;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.EventLogs.Rules;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord.Rules;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ImportExportDocumentTracking;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ManageSupportIssues;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.PackageTracking;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.CertificatesOnVessel;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.ReleaseVersionHistory;
using EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.SiteWisePackagesHUB;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.FieldRelationship;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ImportExportRequest;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.ManageSite;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.SpecialUtilities;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping;
using EvraTo.Framework.DatabaseReplication.ViewModel.Setup.VesselProfile;


namespace EvraTo.Framework.DatabaseReplication
{
    /// <summary>
    /// Overrides the two members below; neither reads anything the other sets, so they work in
    /// either call order.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on each call; its name argument matches the first argument of
        /// every RegisterView call below.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is named by a resource key string rather than a Constant field, so the
            // compiler does not check that a resource with that name exists.
            return new ModuleInfo("DatabaseReplication", new ResourceIcon("SpecialUtilityGeometry"), false);
        }

        /// <summary>
        /// Makes 53 registrations with no branching, so every call registers every view. Seventeen
        /// calls give only the view type, and thirty-six also name a view model type.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // nameof is resolved at compile time to the bare class name, so this key is
            // "DatabaseReplicationStartView". Renaming the class renames the key, and any lookup
            // written as a string literal would have to change with it.
            moduleService.RegisterView<DatabaseReplicationStartView>("DatabaseReplication", nameof(DatabaseReplicationStartView));
            // This is the single-type form: no view model type is supplied, unlike the dialog
            // registrations further down.
            moduleService.RegisterView<ManageSiteListView>("DatabaseReplication", nameof(ManageSiteListView));
            moduleService.RegisterView<ControlRoomView>("DatabaseReplication", nameof(ControlRoomView));
            moduleService.RegisterView<VesselReplicationListView>("DatabaseReplication", nameof(VesselReplicationListView));
            moduleService.RegisterView<HubEventLogListView>("DatabaseReplication", nameof(HubEventLogListView));
            moduleService.RegisterView<SiteWisePackageHubView>("DatabaseReplication", nameof(SiteWisePackageHubView));
            moduleService.RegisterView<VesselEventLogListView>("DatabaseReplication", nameof(VesselEventLogListView));
            // This is the first use of the two-type form; the second generic argument names the
            // view model class paired with this dialog view.
            moduleService.RegisterView<AddEventLogCommentDialogView, AddEventLogCommentDialogViewModel>("DatabaseReplication", nameof(AddEventLogCommentDialogView));
            moduleService.RegisterView<FailedRecordListView>("DatabaseReplication", nameof(FailedRecordListView));
            moduleService.RegisterView<DBHealthRecordView>("DatabaseReplication", nameof(DBHealthRecordView));
            // Here, as in every two-type call, the view model's name is the view's name with Model
            // appended.
            moduleService.RegisterView<EditManageHubSiteDetailDialogView, EditManageHubSiteDetailDialogViewModel>("DatabaseReplication", nameof(EditManageHubSiteDetailDialogView));
            moduleService.RegisterView<ReFlagForNextExportDialogView, ReFlagForNextExportDialogViewModel>("DatabaseReplication", nameof(ReFlagForNextExportDialogView));
            moduleService.RegisterView<AddFieldRelationshipDialogView, AddFieldRelationshipDialogViewModel>("DatabaseReplication", nameof(AddFieldRelationshipDialogView));
            // The field relationship list view is registered alone, while its add dialog on the
            // line above has a view model; the two use separate keys.
            moduleService.RegisterView<FieldRelationshipListView>("DatabaseReplication", nameof(FieldRelationshipListView));
            moduleService.RegisterView<RunningProcessTraceView>("DatabaseReplication", nameof(RunningProcessTraceView));
            moduleService.RegisterView<NewRecordHistoryView>("DatabaseReplication", nameof(NewRecordHistoryView));
            moduleService.RegisterView<VesselDashboardView>("DatabaseReplication", nameof(VesselDashboardView));
            moduleService.RegisterView<TableAndFieldMappingView>("DatabaseReplication", nameof(TableAndFieldMappingView));
            moduleService.RegisterView<AddEditTableFieldMappingView, AddEditTableFieldMappingViewModel>("DatabaseReplication", nameof(AddEditTableFieldMappingView));
            // In this run of package and record screens, BackupDatabaseView is the only one
            // registered without a view model.
            moduleService.RegisterView<PackageGenerationView, PackageGenerationViewModel>("DatabaseReplication", nameof(PackageGenerationView));
            moduleService.RegisterView<HUBSetupView, HUBSetupViewModel>("DatabaseReplication", nameof(HUBSetupView));
            moduleService.RegisterView<ApplicationTrackingView, ApplicationTrackingViewModel>("DatabaseReplication", nameof(ApplicationTrackingView));
            moduleService.RegisterView<PackageTrackingListingView, PackageTrackingListingViewModel>("DatabaseReplication", nameof(PackageTrackingListingView));
            moduleService.RegisterView<ImportPackageView, ImportPackageViewModel>("DatabaseReplication", nameof(ImportPackageView));
            moduleService.RegisterView<ExportPackageView, ExportPackageViewModel>("DatabaseReplication", nameof(ExportPackageView));
            moduleService.RegisterView<BackupDatabaseView>("DatabaseReplication", nameof(BackupDatabaseView));
            moduleService.RegisterView<RecordGenerationView, RecordGenerationViewModel>("DatabaseReplication", nameof(RecordGenerationView));
            moduleService.RegisterView<MapColumnsView, MapColumnsViewModel>("DatabaseReplication", nameof(MapColumnsView));
            moduleService.RegisterView<VesselProfileListView>("DatabaseReplication", nameof(VesselProfileListView));
            moduleService.RegisterView<AddEditVesselProfileDialogView, AddEditVesselProfileDialogViewModel>("DatabaseReplication", nameof(AddEditVesselProfileDialogView));
            // The replication wizard view is registered with only its type, although it sits among
            // dialogs that have view models.
            moduleService.RegisterView<AddVesselForReplicationWizardView>("DatabaseReplication", nameof(AddVesselForReplicationWizardView));
            moduleService.RegisterView<ChangeVesselConfigurationView, ChangeVesselConfigurationViewModel>("DatabaseReplication", nameof(ChangeVesselConfigurationView));
            moduleService.RegisterView<ShowHistoryForPackageView, ShowHistoryForPackageViewModel>("DatabaseReplication", nameof(ShowHistoryForPackageView));
            moduleService.RegisterView<ShowPackageTrackingView, ShowPackageTrackingViewModel>("DatabaseReplication", nameof(ShowPackageTrackingView));
            moduleService.RegisterView<ShowHistoryForFailedRecordsView, ShowHistoryForFailedRecordsViewModel>("DatabaseReplication", nameof(ShowHistoryForFailedRecordsView));
            moduleService.RegisterView<DataTrackerView, DataTrackerViewModel>("DatabaseReplication", nameof(DataTrackerView));
            moduleService.RegisterView<ImportExportRequestPackageView, ImportExportRequestPackageViewModel>("DatabaseReplication", nameof(ImportExportRequestPackageView));
                        // The deeper indentation of this line is whitespace only and does not
                        // change the registration.
                        moduleService.RegisterView<ImportExportDocumentTrackingView, ImportExportDocumentTrackingViewModel>("DatabaseReplication", nameof(ImportExportDocumentTrackingView));
            // The failed-record rules and event-log rules each register a list view and a separate
            // add/edit view, and all four have view models.
            moduleService.RegisterView<FailedRecordRulesView, FailedRecordRulesViewModel>("DatabaseReplication", nameof(FailedRecordRulesView));
            moduleService.RegisterView<AddEditFailedRecordRulesView, AddEditFailedRecordRulesViewModel>("DatabaseReplication", nameof(AddEditFailedRecordRulesView));
            moduleService.RegisterView<EventLogsRulesView, EventLogsRulesViewModel>("DatabaseReplication", nameof(EventLogsRulesView));
            moduleService.RegisterView<AddEditEventLogsRulesView, AddEditEventLogsRulesViewModel>("DatabaseReplication", nameof(AddEditEventLogsRulesView));
            // The release version history screens follow the same pattern of a list view plus an
            // add/edit view, both with view models.
            moduleService.RegisterView<ReleaseVersionHistoryView, ReleaseVersionHistoryViewModel>("DatabaseReplication", nameof(ReleaseVersionHistoryView));
            moduleService.RegisterView<AddEditReleaseVersionHistoryView, AddEditReleaseVersionHistoryViewModel>("DatabaseReplication", nameof(AddEditReleaseVersionHistoryView));
            // Five support issue views follow, each with its own key and its own view model.
            moduleService.RegisterView<ManageSupportIssuesListView, ManageSupportIssuesListViewModel>("DatabaseReplication", nameof(ManageSupportIssuesListView));
            moduleService.RegisterView<AddEditSupportIssueNavigationView, AddEditSupportIssueNavigationViewModel>("DatabaseReplication", nameof(AddEditSupportIssueNavigationView));
              // The extra leading spaces here are whitespace only.
              moduleService.RegisterView<ViewSupportIssueHistoryNavigationView, ViewSupportIssueHistoryNavigationViewModel>("DatabaseReplication", nameof(ViewSupportIssueHistoryNavigationView));
            moduleService.RegisterView<ResolveSupportIssueHistoryNavigationView, ResolveSupportIssueHistoryNavigationViewModel>("DatabaseReplication", nameof(ResolveSupportIssueHistoryNavigationView));
            moduleService.RegisterView<SupportIssueSupportRemarksView, SupportIssueSupportRemarksViewModel>("DatabaseReplication", nameof(SupportIssueSupportRemarksView));
            moduleService.RegisterView<RecordRequestView, RecordRequestViewModel>("DatabaseReplication", nameof(RecordRequestView));
            // The last three registrations cover certificates: a start view and two dialogs, each
            // with a view model.
            moduleService.RegisterView<CertificatesOnVesselStartView, CertificatesOnVesselStartViewModel>("DatabaseReplication", nameof(CertificatesOnVesselStartView));
            moduleService.RegisterView<ManageCertificatesOnVesselDialogView, ManageCertificatesOnVesselDialogViewModel>("DatabaseReplication", nameof(ManageCertificatesOnVesselDialogView));
            // A new screen needs its own line in this method with an unused key; every key above
            // is a distinct class name.
            moduleService.RegisterView<AddEditCertificateDetailsDialogView, AddEditCertificateDetailsDialogViewModel>("DatabaseReplication", nameof(AddEditCertificateDetailsDialogView));
        }
    }
}
