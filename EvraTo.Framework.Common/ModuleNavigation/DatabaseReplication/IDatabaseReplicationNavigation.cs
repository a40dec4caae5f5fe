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
        void NavigateChangeVesselConfigurationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateConflictsList stands for.
        /// </summary>
        void NavigateConflictsList(object siteId, object vesselId, object vesselName);

        /// <summary>
        /// Opens the view NavigateEditHubSiteDetailDialog stands for.
        /// </summary>
        void NavigateEditHubSiteDetailDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateEventLogDialog stands for.
        /// </summary>
        void NavigateEventLogDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object eventLogIds, object siteId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateEventLogList stands for.
        /// </summary>
        void NavigateEventLogList(object siteId, object vesselId, object vesselName);

        /// <summary>
        /// Opens the view NavigateEventLogsRulesAddEditView stands for.
        /// </summary>
        void NavigateEventLogsRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int eventLogIds, System.Action action);

        /// <summary>
        /// Opens the view NavigateExportRegeneratePackageView stands for.
        /// </summary>
        void NavigateExportRegeneratePackageView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, bool isRegenerate, System.Action<object, object> action);

        /// <summary>
        /// Opens the view NavigateFailedRecordRulesAddEditView stands for.
        /// </summary>
        void NavigateFailedRecordRulesAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int failedRecordIds, System.Action action);

        /// <summary>
        /// Opens the view NavigateReFlagForNextExportDialog stands for.
        /// </summary>
        void NavigateReFlagForNextExportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object failedRecordIds, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditCertificatesOnVesselDialog stands for.
        /// </summary>
        void NavigateToAddEditCertificatesOnVesselDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DatabaseReplication.DatabaseReplicationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditReleaseVersionHistoryDialog stands for.
        /// </summary>
        void NavigateToAddEditReleaseVersionHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string uniqueIdentifier, System.Action action);

        /// <summary>
        /// Opens the view NavigateToAddEditSupportIssueDialog stands for.
        /// </summary>
        void NavigateToAddEditSupportIssueDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, string officeId);

        /// <summary>
        /// Opens the view NavigateToDatabaseHealthReport stands for.
        /// </summary>
        void NavigateToDatabaseHealthReport(object siteId, object vesselId, object vesselName);

        /// <summary>
        /// Opens the view NavigateToManageCertificatesDialog stands for.
        /// </summary>
        void NavigateToManageCertificatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToResolveSupportIssueHistoryDialog stands for.
        /// </summary>
        void NavigateToResolveSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, object vesselName, bool isNavigationFromDashboard);

        /// <summary>
        /// Opens the view NavigateToShowHistoryForFailedRecordsDialog stands for.
        /// </summary>
        void NavigateToShowHistoryForFailedRecordsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object vesselName, object tableId, object tableName, object uniqueIdentifier);

        /// <summary>
        /// Opens the view NavigateToShowHistoryForPackageDialog stands for.
        /// </summary>
        void NavigateToShowHistoryForPackageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object packageNo, object packageSubType, int packageType);

        /// <summary>
        /// Opens the view NavigateToShowPackageTrackingDialog stands for.
        /// </summary>
        void NavigateToShowPackageTrackingDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object siteId, object packageNo, object packageSubType, object uniqueIdentifier, int packageType);

        /// <summary>
        /// Opens the view NavigateToSupportIssueSupportRemarksDialog stands for.
        /// </summary>
        void NavigateToSupportIssueSupportRemarksDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportRemarks);

        /// <summary>
        /// Opens the view NavigateToViewSupportIssueHistoryDialog stands for.
        /// </summary>
        void NavigateToViewSupportIssueHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object supportIssueId, object vesselName);
    }
}
