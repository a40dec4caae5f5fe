using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Replication;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the ReplicationAPI web API.
    /// </summary>
    public interface IReplicationCoreAPI
    {
        /// <summary>
        /// POST api/v1/ReplicationAPI/AddManualConflictRequest
        /// </summary>
        Task<bool> AddManualConflictRequest(ManualConflictRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/DeleteEventLogs
        /// </summary>
        Task<bool> DeleteEventLogs(EventLogsCommentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/ForceFailedRecordsRequest
        /// </summary>
        Task<bool> ForceFailedRecordsRequest(FailedRecordTablesInfo failedRecordTablesInfo, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GenerateDBBackupNumber
        /// </summary>
        Task<ReplicationUpdateResponse<int?>> GenerateDBBackupNumber(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GenerateManualChangeLog
        /// </summary>
        Task<ReplicationUpdateResponse<bool>> GenerateManualChangeLog(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GenerateMultipleDocumentRequest
        /// </summary>
        Task<List<ReplicationMultipleDocumentReqResponce>> GenerateMultipleDocumentRequest(ReplicationMultipleDocumentRequest requestDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GenerateNewDocumentRequest
        /// </summary>
        Task<ReplicationNewReqResponse> GenerateNewDocumentRequest(ReplicationDocumentRequest requestDetails, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetAllFieldsByStatus
        /// </summary>
        Task<List<FieldDetails>> GetAllFieldsByStatus(TableFieldRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetAllSites
        /// </summary>
        Task<PagedResponse<List<ManageSiteDetail>>> GetAllSites(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetAllowQuickImportExpotStatus
        /// </summary>
        Task<bool> GetAllowQuickImportExpotStatus(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetApplicationTrackingListPaged
        /// </summary>
        Task<PagedResponse<List<ApplicationTrackerDetail>>> GetApplicationTrackingListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetAvailableTableList
        /// </summary>
        Task<List<TableDetail>> GetAvailableTableList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetAvailableVesselsDetail
        /// </summary>
        Task<PagedResponse<List<ManageSiteDetail>>> GetAvailableVesselsDetail(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetChangeLogTrackingDetailsList
        /// </summary>
        Task<PagedResponse<List<ChangeLogTrackingDetails>>> GetChangeLogTrackingDetailsList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetConflictRulesList
        /// </summary>
        Task<PagedResponse<List<ConflictRuleDetail>>> GetConflictRulesList(CorePagedRequest<ReplicationConflictRuleRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetControlRoomDetail
        /// </summary>
        Task<PagedResponse<List<ControlRoomDetail>>> GetControlRoomDetail(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetControlRoomRptFltrViewValue
        /// </summary>
        Task<decimal?> GetControlRoomRptFltrViewValue(ReplicationPackageFilter reportViewFilter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetDatabaseBackupHistoryList
        /// </summary>
        Task<List<DatabaseBackupHistoryDetail>> GetDatabaseBackupHistoryList(int? requestNumber, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetDatabaseHealthRecordList
        /// </summary>
        Task<PagedResponse<List<DatabaseHealthRecordDetail>>> GetDatabaseHealthRecordList(CorePagedRequest<DatabaseHealthRecordFilter> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetDocumentHistoryDetails
        /// </summary>
        Task<IEnumerable<DocumentHistoryDetails>> GetDocumentHistoryDetails(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetEventLogDetailPaged
        /// </summary>
        Task<PagedResponse<List<EventLogDetail>>> GetEventLogDetailPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetEventLogsRulesList
        /// </summary>
        Task<PagedResponse<List<EventLogRuleDetail>>> GetEventLogsRulesList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetExportImportRequestList
        /// </summary>
        Task<PagedResponse<List<ReplicationRequestListResponse>>> GetExportImportRequestList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetExportPackageListPaged
        /// </summary>
        Task<PagedResponse<List<PackageDetail>>> GetExportPackageListPaged(object pagedRequest, bool isRegenerate, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetFailedRecordHistory
        /// </summary>
        Task<List<FailedRecordsHistoryDetails>> GetFailedRecordHistory(FailedRecordsHistoryRequest failedRecordsRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetFailedRecordListPaged
        /// </summary>
        Task<PagedResponse<List<FailedRecordDetail>>> GetFailedRecordListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetFieldListByTableId
        /// </summary>
        Task<List<FieldDetails>> GetFieldListByTableId(object tableId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetFieldRelationshipListPaged
        /// </summary>
        Task<PagedResponse<List<FieldRelationshipsDetail>>> GetFieldRelationshipListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetHUBSetupDetail
        /// </summary>
        Task<HUBSetupDetail> GetHUBSetupDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetHUBSiteId
        /// </summary>
        Task<int?> GetHUBSiteId(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetImportExportDocumentTrackingList
        /// </summary>
        Task<PagedResponse<List<ImportExportDocumentDetail>>> GetImportExportDocumentTrackingList(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetImportPackageListPaged
        /// </summary>
        Task<PagedResponse<List<PackageDetail>>> GetImportPackageListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetIsArchiveApplicationExecuting
        /// </summary>
        Task<bool> GetIsArchiveApplicationExecuting(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetLookupTableData
        /// </summary>
        Task<List<Lookup>> GetLookupTableData(LookupTableDataRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetNewExportImportRequest
        /// </summary>
        Task<ReplicationNewReqResponse> GetNewExportImportRequest(ReplicationNewRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetNewRecordHistoryListPaged
        /// </summary>
        Task<PagedResponse<List<NewRecordHistoryDetail>>> GetNewRecordHistoryListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetPackageHistory
        /// </summary>
        Task<List<PackageHistoryDetails>> GetPackageHistory(PackageHistoryRequest packageRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetPackageList
        /// </summary>
        Task<List<PackageDetail>> GetPackageList(PackageRegenateRequest filter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetPackageListPaged
        /// </summary>
        Task<PagedResponse<List<PackageDetailResponse>>> GetPackageListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetPackageTrackingListPaged
        /// </summary>
        Task<PagedResponse<List<PackageTrackerDetail>>> GetPackageTrackingListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetReleaseVersionHistoryList
        /// </summary>
        Task<List<ReleaseVersionHistoryDetail>> GetReleaseVersionHistoryList(string versionNo, bool? isActive, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetReplicatingVesselDetails
        /// </summary>
        Task<List<ReplicatingVesselDetailsResponse>> GetReplicatingVesselDetails(ReplicatingVesselDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetReplicationDetail
        /// </summary>
        Task<PagedResponse<List<ReplicationDetail>>> GetReplicationDetail(CorePagedRequest<ReplicationDetailRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetReplicationDetailForVessel
        /// </summary>
        Task<PagedResponse<List<ReplicationDetail>>> GetReplicationDetailForVessel(CorePagedRequest<string> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetReplicationDetailsForDashboard
        /// </summary>
        Task<List<ReplicationDetailsForDashboardResponse>> GetReplicationDetailsForDashboard(ReplicationDetailsForDashboardRequest parameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetReplicationDetailsForDashboardSummary
        /// </summary>
        Task<List<ReplicationDetailsForDashboardSummaryResponse>> GetReplicationDetailsForDashboardSummary(ReplicationDetailsForDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetRunningProcessListPaged
        /// </summary>
        Task<PagedResponse<List<RunningProcessDetail>>> GetRunningProcessListPaged(object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSchedulerDetailList
        /// </summary>
        Task<List<SchedulerDetail>> GetSchedulerDetailList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSchedulerFrequencyDetail
        /// </summary>
        Task<SchedulerFrequencyDetail> GetSchedulerFrequencyDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSharedPathForReplication
        /// </summary>
        Task<List<ReplicationSharedPathResult>> GetSharedPathForReplication(object dBBackup, object hostName, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSiteDetailById
        /// </summary>
        Task<ManageSiteDetail> GetSiteDetailById(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSiteDetailBySiteId
        /// </summary>
        Task<ManageSiteDetail> GetSiteDetailBySiteId(int siteId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetSiteDetailListPaged
        /// </summary>
        Task<PagedResponse<List<SiteDetail>>> GetSiteDetailListPaged(CorePagedRequest<SiteSearchRequest> corepagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetSiteDetailWithCompanyListPaged
        /// </summary>
        Task<PagedResponse<List<SiteDetail>>> GetSiteDetailWithCompanyListPaged(CorePagedRequest<SiteDetailsWithCompanyRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetSitePackageDetailList
        /// </summary>
        Task<PagedResponse<List<PackageDetail>>> GetSitePackageDetailList(CorePagedRequest<SitePackagesRequest> pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSupportCategories
        /// </summary>
        Task<List<Lookup>> GetSupportCategories(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSupportIssueHistory
        /// </summary>
        Task<List<SupportIssueHistoryResponse>> GetSupportIssueHistory(object supportId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetSupportIssueSearch
        /// </summary>
        Task<List<SupportRemarksSearchResponse>> GetSupportIssueSearch(SupportRemarksSearchRequest requestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetSupportIssueTypes
        /// </summary>
        Task<List<Lookup>> GetSupportIssueTypes(int supportCategoryId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetTableAndFieldDetail
        /// </summary>
        Task<TableFieldDetail> GetTableAndFieldDetail(object selectedTableId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetTableAndFieldListPaged
        /// </summary>
        Task<PagedResponse<List<TableFieldDetail>>> GetTableAndFieldListPaged(string keyword, object pagedRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetTableFieldRelation
        /// </summary>
        Task<List<FieldRelationshipsDetail>> GetTableFieldRelation(object fieldId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetTableList
        /// </summary>
        Task<List<TableDetail>> GetTableList(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetTablesWithPKForFailedRecord
        /// </summary>
        Task<IEnumerable<FailedRecordDetail>> GetTablesWithPKForFailedRecord(string failedRecordIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/GetTechnicalOfficeListPaged
        /// </summary>
        Task<PagedResponse<List<RepCompanyDetail>>> GetTechnicalOfficeListPaged(CorePagedRequest<string> request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetTransferToOfficeStatus
        /// </summary>
        Task<int?> GetTransferToOfficeStatus(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselDatabaseHealthReport
        /// </summary>
        Task<VesselDatabaseReport> GetVesselDatabaseHealthReport(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselProfilerDetail
        /// </summary>
        Task<List<VesselProfilerDetail>> GetVesselProfilerDetail(bool? value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselProfilerDetail
        /// </summary>
        Task<List<VesselProfilerDetail>> GetVesselProfilerDetail(CancellationToken token);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselProfilerDetailById
        /// </summary>
        Task<VesselProfilerDetail> GetVesselProfilerDetailById(int? selectedProfileId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselReplicationDetail
        /// </summary>
        Task<SiteDetail> GetVesselReplicationDetail(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/GetVesselReplicationSummary
        /// </summary>
        Task<VesselReplicationSummaryDetail> GetVesselReplicationSummary(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/IgnoreDocuments
        /// </summary>
        Task<bool> IgnoreDocuments(bool isvessel, object documentToIgnoreList, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/MarkLogsAsReviewed
        /// </summary>
        Task<bool> MarkLogsAsReviewed(EventLogsCommentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/ReflagFailedRecord
        /// </summary>
        Task<bool> ReflagFailedRecord(List<ReflagFailedRecordRequest> reflagFailedRecordList, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/RegenerateOutPackagesV2
        /// </summary>
        Task<bool> RegenerateOutPackagesV2(RegenerateOutPackagesRequest regenerateOutPackagesRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/RemoveTableFieldRelation
        /// </summary>
        Task<bool> RemoveTableFieldRelation(object selectedItems, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/RequestMisssingPackage
        /// </summary>
        Task<ReplicationUpdateResponse<bool>> RequestMisssingPackage(object siteId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/ResolveSupportIssue
        /// </summary>
        Task<bool> ResolveSupportIssue(object supportId, string resolveRemarks, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/SaveColumnsMapping
        /// </summary>
        Task<bool> SaveColumnsMapping(object selectedTableId, object allMapUnmapColumns, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveConflictRuleDetail
        /// </summary>
        Task<bool> SaveConflictRuleDetail(ConflictRuleDetail data, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveEventLogRuleDetail
        /// </summary>
        Task<bool> SaveEventLogRuleDetail(object data, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveHUBSetupDetail
        /// </summary>
        Task<bool> SaveHUBSetupDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/SavePackageGeneration
        /// </summary>
        Task<bool> SavePackageGeneration(long packageId, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveReleaseVersionHistory
        /// </summary>
        Task<ReplicationNewReqResponse> SaveReleaseVersionHistory(ReleaseVersionHistoryDetail data, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveSiteDetail
        /// </summary>
        Task<ReplicationUpdateResponse<bool>> SaveSiteDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveSupportIssue
        /// </summary>
        Task<ReplicationSaveResponse> SaveSupportIssue(SupportRemarksSaveRequest saveObj, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveTableFieldMapping
        /// </summary>
        Task<bool> SaveTableFieldMapping(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveTableFieldRelation
        /// </summary>
        Task<bool> SaveTableFieldRelation(List<FieldRelationshipsDetail> fieldRelationshipsDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/SaveVesselProfileDetail
        /// </summary>
        Task<ReplicationUpdateResponse<bool>> SaveVesselProfileDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/SetQuickImportExportFlag
        /// </summary>
        Task<bool> SetQuickImportExportFlag(bool isAllowImportExport, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/UpdateEventLogsComment
        /// </summary>
        Task<bool> UpdateEventLogsComment(EventLogsCommentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/UpdateFailedRecordStatus
        /// </summary>
        Task<bool> UpdateFailedRecordStatus(UpdateFailedRecordInfo updateFailedRecordInfo, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/UpdateSiteDetail
        /// </summary>
        Task<ReplicationUpdateResponse<bool>> UpdateSiteDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/ReplicationAPI/UpdateTableFieldMapping
        /// </summary>
        Task<bool> UpdateTableFieldMapping(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/VerifyIsServer
        /// </summary>
        Task<bool?> VerifyIsServer(object hostName, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/ReplicationAPI/VerifyServerIsHUB
        /// </summary>
        Task<bool> VerifyServerIsHUB(CancellationToken cancellationToken);
    }
}
