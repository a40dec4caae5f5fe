namespace EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication
{
    /// <summary>
    /// Opens the views of the DatabaseReplication area.
    /// </summary>
    public interface IDatabaseReplicationNavigation
    {
        /// <summary>
        /// Opens the view NavigateAddFieldRelationshipDialog stands for.
        /// </summary>
        void NavigateAddFieldRelationshipDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateAddVesselReplicationDialog stands for.
        /// </summary>
        void NavigateAddVesselReplicationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateChangeVesselConfigurationDialog stands for.
        /// </summary>
        void NavigateChangeVesselConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateConflictsList stands for.
        /// </summary>
        void NavigateConflictsList(object value, object value2, object value3);

        /// <summary>
        /// Opens the view NavigateEditHubSiteDetailDialog stands for.
        /// </summary>
        void NavigateEditHubSiteDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateEventLogDialog stands for.
        /// </summary>
        void NavigateEventLogDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateEventLogList stands for.
        /// </summary>
        void NavigateEventLogList(object value, object value2, object value3);

        /// <summary>
        /// Opens the view NavigateEventLogsRulesAddEditView stands for.
        /// </summary>
        void NavigateEventLogsRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action);

        /// <summary>
        /// Opens the view NavigateExportRegeneratePackageView stands for.
        /// </summary>
        void NavigateExportRegeneratePackageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool flag, System.Action<object, object> action);

        /// <summary>
        /// Opens the view NavigateFailedRecordRulesAddEditView stands for.
        /// </summary>
        void NavigateFailedRecordRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, System.Action action);

        /// <summary>
        /// Opens the view NavigateReFlagForNextExportDialog stands for.
        /// </summary>
        void NavigateReFlagForNextExportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditCertificatesOnVesselDialog stands for.
        /// </summary>
        void NavigateToAddEditCertificatesOnVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditReleaseVersionHistoryDialog stands for.
        /// </summary>
        void NavigateToAddEditReleaseVersionHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action action);

        /// <summary>
        /// Opens the view NavigateToAddEditSupportIssueDialog stands for.
        /// </summary>
        void NavigateToAddEditSupportIssueDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text);

        /// <summary>
        /// Opens the view NavigateToDatabaseHealthReport stands for.
        /// </summary>
        void NavigateToDatabaseHealthReport(object value, object value2, object value3);

        /// <summary>
        /// Opens the view NavigateToManageCertificatesDialog stands for.
        /// </summary>
        void NavigateToManageCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToResolveSupportIssueHistoryDialog stands for.
        /// </summary>
        void NavigateToResolveSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag);

        /// <summary>
        /// Opens the view NavigateToShowHistoryForFailedRecordsDialog stands for.
        /// </summary>
        void NavigateToShowHistoryForFailedRecordsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, object value5);

        /// <summary>
        /// Opens the view NavigateToShowHistoryForPackageDialog stands for.
        /// </summary>
        void NavigateToShowHistoryForPackageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, int number);

        /// <summary>
        /// Opens the view NavigateToShowPackageTrackingDialog stands for.
        /// </summary>
        void NavigateToShowPackageTrackingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3, object value4, int number);

        /// <summary>
        /// Opens the view NavigateToSupportIssueSupportRemarksDialog stands for.
        /// </summary>
        void NavigateToSupportIssueSupportRemarksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateToViewSupportIssueHistoryDialog stands for.
        /// </summary>
        void NavigateToViewSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2);
    }
}
