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
            Navigate("AddFieldRelationshipDialogView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateAddVesselReplicationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            Navigate("AddVesselForReplicationWizardView", navigationContext, callback);
        }

        /// <inheritdoc />
        public void NavigateChangeVesselConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate("ChangeVesselConfigurationView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateConflictsList(object value, object value2, object value3)
        {
            Navigate("FailedRecordListView", value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateEditHubSiteDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate("EditManageHubSiteDetailDialogView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateEventLogDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate("AddEventLogCommentDialogView", navigationContext, value, value2, callback);
        }

        /// <inheritdoc />
        public void NavigateEventLogList(object value, object value2, object value3)
        {
            Navigate("HubEventLogListView", value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateEventLogsRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action)
        {
            Navigate("AddEditEventLogsRulesView", navigationContext, number, action);
        }

        /// <inheritdoc />
        public void NavigateExportRegeneratePackageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, System.Action<object, object> action)
        {
            Navigate("ExportPackageView", navigationContext, flag, action);
        }

        /// <inheritdoc />
        public void NavigateFailedRecordRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action)
        {
            Navigate("AddEditFailedRecordRulesView", navigationContext, number, action);
        }

        /// <inheritdoc />
        public void NavigateReFlagForNextExportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            Navigate("ReFlagForNextExportDialogView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCertificatesOnVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationParameter parameter)
        {
            Navigate("AddEditCertificateDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReleaseVersionHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action action)
        {
            Navigate("AddEditReleaseVersionHistoryView", navigationContext, text, action);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSupportIssueDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text)
        {
            Navigate(nameof(NavigateToAddEditSupportIssueDialog), navigationContext, value, text);
        }

        /// <inheritdoc />
        public void NavigateToDatabaseHealthReport(object value, object value2, object value3)
        {
            Navigate("DBHealthRecordView", value, value2, value3);
        }

        /// <inheritdoc />
        public void NavigateToManageCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("ManageCertificatesOnVesselDialogView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToResolveSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            Navigate(nameof(NavigateToResolveSupportIssueHistoryDialog), navigationContext, value, value2, flag);
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForFailedRecordsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5)
        {
            Navigate("ShowHistoryForFailedRecordsView", navigationContext, value, value2, value3, value4, value5);
        }

        /// <inheritdoc />
        public void NavigateToShowHistoryForPackageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, int number)
        {
            Navigate("ShowHistoryForPackageView", navigationContext, value, value2, value3, number);
        }

        /// <inheritdoc />
        public void NavigateToShowPackageTrackingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, int number)
        {
            Navigate("ShowPackageTrackingView", navigationContext, value, value2, value3, value4, number);
        }

        /// <inheritdoc />
        public void NavigateToSupportIssueSupportRemarksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("SupportIssueSupportRemarksView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToViewSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateToViewSupportIssueHistoryDialog), navigationContext, value, value2);
        }
    }
}
