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
            NavigateToView("DatabaseReplication", "AddFieldRelationshipDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateAddVesselReplicationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            NavigateToView("DatabaseReplication", "AddVesselForReplicationWizardView", navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChangeVesselConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("DatabaseReplication", "ChangeVesselConfigurationView", navigationContext, new Dictionary<string, object> { { "SiteId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateConflictsList(object value, object value2, object value3)
        {
            NavigateToView("DatabaseReplication", "FailedRecordListView", new Dictionary<string, object> { { "SiteId", value }, { "VesselId", value2 }, { "VesselName", value3 } });
        }

        /// <inheritdoc />
        public void NavigateEditHubSiteDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("DatabaseReplication", "EditManageHubSiteDetailDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateEventLogDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            NavigateToView("DatabaseReplication", "AddEventLogCommentDialogView", navigationContext, new Dictionary<string, object> { { "EventLogIds", value }, { "SiteId", value2 }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateEventLogList(object value, object value2, object value3)
        {
            NavigateToView("DatabaseReplication", "HubEventLogListView", new Dictionary<string, object> { { "SiteId", value }, { "VesselId", value2 }, { "VesselName", value3 } });
        }

        /// <inheritdoc />
        public void NavigateEventLogsRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action)
        {
            NavigateToView("DatabaseReplication", "AddEditEventLogsRulesView", navigationContext, new Dictionary<string, object> { { "EventLogIds", number }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateExportRegeneratePackageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, System.Action<object, object> action)
        {
            NavigateToView("DatabaseReplication", "ExportPackageView", navigationContext, new Dictionary<string, object> { { "IsRegenerate", flag }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateFailedRecordRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action)
        {
            NavigateToView("DatabaseReplication", "AddEditFailedRecordRulesView", navigationContext, new Dictionary<string, object> { { "FailedRecordIds", number }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateReFlagForNextExportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("DatabaseReplication", "ReFlagForNextExportDialogView", navigationContext, new Dictionary<string, object> { { "FailedRecordIds", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditCertificatesOnVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationParameter parameter)
        {
            NavigateToView("DatabaseReplication", "AddEditCertificateDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReleaseVersionHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action action)
        {
            NavigateToView("DatabaseReplication", "AddEditReleaseVersionHistoryView", navigationContext, new Dictionary<string, object> { { "UniqueIdentifier", text }, { "Action", action } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditSupportIssueDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            NavigateToView("DatabaseReplication", "AddEditSupportIssueNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", value }, { "OfficeId", text }, { "SupportIssueTypeId", null }, { "VesselId", null }, { "VesselName", null } });
        }

        /// <inheritdoc />
        public void NavigateToDatabaseHealthReport(object value, object value2, object value3)
        {
            NavigateToView("DatabaseReplication", "DBHealthRecordView", new Dictionary<string, object> { { "SiteId", value }, { "VesselId", value2 }, { "VesselName", value3 } });
        }

        /// <inheritdoc />
        public void NavigateToManageCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("DatabaseReplication", "ManageCertificatesOnVesselDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToResolveSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            NavigateToView("DatabaseReplication", "ResolveSupportIssueHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", value }, { "VesselName", value2 }, { "IsNavigationFromDashboard", flag } });
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForFailedRecordsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5)
        {
            NavigateToView("DatabaseReplication", "ShowHistoryForFailedRecordsView", navigationContext, new Dictionary<string, object> { { "SiteId", value }, { "VesselName", value2 }, { "TableId", value3 }, { "TableName", value4 }, { "UniqueIdentifier", value5 } });
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForPackageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, int number)
        {
            NavigateToView("DatabaseReplication", "ShowHistoryForPackageView", navigationContext, new Dictionary<string, object> { { "SiteId", value }, { "PackageNo", value2 }, { "PackageSubType", value3 }, { "PackageType", number } });
        }

        /// <inheritdoc />
        public void NavigateToShowPackageTrackingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, int number)
        {
            NavigateToView("DatabaseReplication", "ShowPackageTrackingView", navigationContext, new Dictionary<string, object> { { "SiteId", value }, { "PackageNo", value2 }, { "PackageSubType", value3 }, { "UniqueIdentifier", value4 }, { "PackageType", number } });
        }

        /// <inheritdoc />
        public void NavigateToSupportIssueSupportRemarksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("DatabaseReplication", "SupportIssueSupportRemarksView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToViewSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("DatabaseReplication", "ViewSupportIssueHistoryNavigationView", navigationContext, new Dictionary<string, object> { { "SupportIssueId", value }, { "VesselName", value2 } });
        }
    }
}
