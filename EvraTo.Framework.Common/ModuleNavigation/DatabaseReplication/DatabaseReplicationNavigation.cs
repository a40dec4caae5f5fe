/*
 * Each method here turns one call into a single NavigateToView call on the base class. It passes
 * the area name "DatabaseReplication", which is also given to the base constructor, and a fixed
 * view name. The arguments go into a new Dictionary<string, object>, or a callback or parameter
 * object is passed on as it is. The opened view must look values up by exactly the key spellings
 * used here. Methods that take an INavigationContext use the overload with a context, and the
 * three list and report methods use the overload without one. The class keeps no state of its own,
 * so its methods can be called in any order.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication
{
    /// <summary>
    /// The navigation of the DatabaseReplication area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class DatabaseReplicationNavigation : BaseModuleNavigation, IDatabaseReplicationNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DatabaseReplicationNavigation(IModuleService moduleService)
            : base("DatabaseReplication", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddFieldRelationshipDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // Unlike the other callback methods here, this one passes the callback itself as the
            // parameter instead of putting it in a dictionary under an "Action" key. The view
            // therefore receives a Delegate, not a dictionary.
            NavigateToView("DatabaseReplication", "AddFieldRelationshipDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateAddVesselReplicationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The view name differs from the method name. The callback goes under "Action", the
            // same key the other dialog methods here use for their callbacks.
            NavigateToView("DatabaseReplication", "AddVesselForReplicationWizardView", navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChangeVesselConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, System.Delegate callback)
        {
            // A collection initializer calls Add for each entry, so listing the same key twice in
            // any of these dictionaries would throw ArgumentException when the method runs.
            NavigateToView("DatabaseReplication", "ChangeVesselConfigurationView", navigationContext, new Dictionary<string, object> { { "SiteId", siteId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateConflictsList(object siteId, object vesselId, object vesselName)
        {
            // Opens FailedRecordListView without a navigation context. NavigateEventLogList and
            // NavigateToDatabaseHealthReport send the same three keys, SiteId, VesselId and
            // VesselName; only the view differs.
            NavigateToView("DatabaseReplication", "FailedRecordListView", new Dictionary<string, object> { { "SiteId", siteId }, { "VesselId", vesselId }, { "VesselName", vesselName } });
        }

        /// <inheritdoc />
        public void NavigateEditHubSiteDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, System.Delegate callback)
        {
            // Only the vessel id and the callback are passed. The view name contains "Manage",
            // which the method name does not.
            NavigateToView("DatabaseReplication", "EditManageHubSiteDetailDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateEventLogDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object eventLogIds, object siteId, System.Delegate callback)
        {
            // eventLogIds is typed as object and goes on unchanged, so whatever shape the caller
            // uses reaches the view in that shape.
            NavigateToView("DatabaseReplication", "AddEventLogCommentDialogView", navigationContext, new Dictionary<string, object> { { "EventLogIds", eventLogIds }, { "SiteId", siteId }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateEventLogList(object siteId, object vesselId, object vesselName)
        {
            // Sends the same payload as NavigateConflictsList but opens HubEventLogListView.
            NavigateToView("DatabaseReplication", "HubEventLogListView", new Dictionary<string, object> { { "SiteId", siteId }, { "VesselId", vesselId }, { "VesselName", vesselName } });
        }

        /// <inheritdoc />
        public void NavigateEventLogsRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int eventLogIds, System.Action action)
        {
            // The id is an int, so it is boxed into the dictionary. The callback is a
            // parameterless Action rather than a Delegate, so the view has to cast to those exact
            // types.
            NavigateToView("DatabaseReplication", "AddEditEventLogsRulesView", navigationContext, new Dictionary<string, object> { { "EventLogIds", eventLogIds }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateExportRegeneratePackageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isRegenerate, System.Action<object, object> action)
        {
            // The same ExportPackageView opens for both export and regenerate. The boxed bool
            // under IsRegenerate is the only value that differs between the two cases, and the
            // callback is an Action<object, object>.
            NavigateToView("DatabaseReplication", "ExportPackageView", navigationContext, new Dictionary<string, object> { { "IsRegenerate", isRegenerate }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateFailedRecordRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int failedRecordIds, System.Action action)
        {
            // Follows the same pattern as NavigateEventLogsRulesAddEditView: an int id, here under
            // FailedRecordIds, and a parameterless Action under Action.
            NavigateToView("DatabaseReplication", "AddEditFailedRecordRulesView", navigationContext, new Dictionary<string, object> { { "FailedRecordIds", failedRecordIds }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateReFlagForNextExportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object failedRecordIds, System.Delegate callback)
        {
            // FailedRecordIds is an object here, while NavigateFailedRecordRulesAddEditView puts
            // an int under the same key name.
            NavigateToView("DatabaseReplication", "ReFlagForNextExportDialogView", navigationContext, new Dictionary<string, object> { { "FailedRecordIds", failedRecordIds }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditCertificatesOnVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationParameter parameter)
        {
            // The DatabaseReplicationParameter is passed whole, so the view receives a typed
            // object instead of a dictionary.
            NavigateToView("DatabaseReplication", "AddEditCertificateDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReleaseVersionHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string uniqueIdentifier, System.Action action)
        {
            // A null uniqueIdentifier is still added to the dictionary, with null as its value.
            NavigateToView("DatabaseReplication", "AddEditReleaseVersionHistoryView", navigationContext, new Dictionary<string, object> { { "UniqueIdentifier", uniqueIdentifier }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditSupportIssueDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, string officeId)
        {
            // SupportIssueTypeId, VesselId and VesselName are always set to null. This makes those
            // keys exist in the dictionary even though this method has no values for them.
            NavigateToView("DatabaseReplication", "AddEditSupportIssueNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", supportIssueId }, { "OfficeId", officeId }, { "SupportIssueTypeId", null }, { "VesselId", null }, { "VesselName", null } });
        }

        /// <inheritdoc />
        public void NavigateToDatabaseHealthReport(object siteId, object vesselId, object vesselName)
        {
            // The third no-context method with the SiteId, VesselId and VesselName payload; it
            // opens DBHealthRecordView.
            NavigateToView("DatabaseReplication", "DBHealthRecordView", new Dictionary<string, object> { { "SiteId", siteId }, { "VesselId", vesselId }, { "VesselName", vesselName } });
        }

        /// <inheritdoc />
        public void NavigateToManageCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The only method in this class that passes the context alone, with no parameter at
            // all.
            NavigateToView("DatabaseReplication", "ManageCertificatesOnVesselDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToResolveSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, object vesselName, bool isNavigationFromDashboard)
        {
            // isNavigationFromDashboard is added as a boxed bool next to the issue id and vessel
            // name.
            NavigateToView("DatabaseReplication", "ResolveSupportIssueHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", supportIssueId }, { "VesselName", vesselName }, { "IsNavigationFromDashboard", isNavigationFromDashboard } });
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForFailedRecordsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object vesselName, object tableId, object tableName, object uniqueIdentifier)
        {
            // All five values are untyped objects and go under keys that match their parameter
            // names.
            NavigateToView("DatabaseReplication", "ShowHistoryForFailedRecordsView", navigationContext, new Dictionary<string, object> { { "SiteId", siteId }, { "VesselName", vesselName }, { "TableId", tableId }, { "TableName", tableName }, { "UniqueIdentifier", uniqueIdentifier } });
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForPackageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object packageNo, object packageSubType, int packageType)
        {
            // packageType is the only typed value and is boxed as an int; the other values pass as
            // given.
            NavigateToView("DatabaseReplication", "ShowHistoryForPackageView", navigationContext, new Dictionary<string, object> { { "SiteId", siteId }, { "PackageNo", packageNo }, { "PackageSubType", packageSubType }, { "PackageType", packageType } });
        }

        /// <inheritdoc />
        public void NavigateToShowPackageTrackingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object packageNo, object packageSubType, object uniqueIdentifier, int packageType)
        {
            // Uses the same keys as NavigateToShowHistoryForPackageDialog plus UniqueIdentifier,
            // but opens a different view.
            NavigateToView("DatabaseReplication", "ShowPackageTrackingView", navigationContext, new Dictionary<string, object> { { "SiteId", siteId }, { "PackageNo", packageNo }, { "PackageSubType", packageSubType }, { "UniqueIdentifier", uniqueIdentifier }, { "PackageType", packageType } });
        }

        /// <inheritdoc />
        public void NavigateToSupportIssueSupportRemarksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportRemarks)
        {
            // supportRemarks itself becomes the parameter, with no dictionary around it.
            NavigateToView("DatabaseReplication", "SupportIssueSupportRemarksView", navigationContext, supportRemarks);
        }

        /// <inheritdoc />
        public void NavigateToViewSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, object vesselName)
        {
            // Passes the same two values as the resolve dialog, without the dashboard flag.
            NavigateToView("DatabaseReplication", "ViewSupportIssueHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", supportIssueId }, { "VesselName", vesselName } });
        }
    }
}
