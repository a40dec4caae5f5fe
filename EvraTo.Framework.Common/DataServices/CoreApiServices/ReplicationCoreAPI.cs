/*
 * Wraps the replication web service as typed async calls. Each call goes to a fixed relative route
 * under api/v1/ReplicationAPI, on a base address read from the ReplicationCoreAPI application
 * setting. Every method passes its work to one of two base-class helpers: Get, which takes a route
 * template plus values run through QueryString.Value, or PostAsJSon, which takes a route and a
 * body object. The generic arguments of each call fix the response type and, for posts, the
 * declared body type. The class keeps no state of its own: the address, the token requirement, the
 * token and the logger go to the base constructor once, and only the parameterless
 * GetVesselProfilerDetail calls another method here.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Replication;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Replication;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.Superintendent;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ReplicationAPI web API at the address in appSettings["ReplicationCoreAPI"].
    /// </summary>
    public class ReplicationCoreAPI : WebApiService, IReplicationCoreAPI
    {
        /// <summary>
        /// The address is read from appSettings each time an instance is built, so a changed
        /// setting affects only instances created afterwards. A missing key gives null from the
        /// indexer, and that null goes to the base unchanged. requiresToken is fixed to true, so
        /// every instance is built to send the supplied access token.
        /// </summary>
        public ReplicationCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ReplicationCoreAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AddManualConflictRequest(ManualConflictRequest request, CancellationToken cancellationToken)
        {
            // The first generic argument matches the Task<bool> return type, so it names the
            // response type; the second is the declared body type. The helper's task is returned
            // without await, so this method adds no error handling of its own, and cancellation
            // depends on the helper honouring the passed token.
            return this.PostAsJSon<bool, ManualConflictRequest>("api/v1/ReplicationAPI/AddManualConflictRequest", request, cancellationToken);
        }

        public Task<bool> DeleteEventLogs(EventLogsCommentRequest request, CancellationToken cancellationToken)
        {
            // Deletion uses the same EventLogsCommentRequest shape as MarkLogsAsReviewed and
            // UpdateEventLogsComment, so only the route tells the server which of the three
            // actions to take.
            return this.PostAsJSon<bool, EventLogsCommentRequest>("api/v1/ReplicationAPI/DeleteEventLogs", request, cancellationToken);
        }

        public Task<bool> ForceFailedRecordsRequest(FailedRecordTablesInfo failedRecordTablesInfo, CancellationToken cancellationToken)
        {
            // The whole FailedRecordTablesInfo object travels in the body rather than the query
            // string, and the bool comes back exactly as the helper reads it from the response.
            return this.PostAsJSon<bool, FailedRecordTablesInfo>("api/v1/ReplicationAPI/ForceFailedRecordsRequest", failedRecordTablesInfo, cancellationToken);
        }

        /// <summary>
        /// value is typed object, so any argument compiles, and its text in the URL depends only on
        /// QueryString.Value. The int? inside ReplicationUpdateResponse can be null, so callers
        /// must handle a missing number.
        /// </summary>
        public Task<ReplicationUpdateResponse<int?>> GenerateDBBackupNumber(object value, CancellationToken cancellationToken)
        {
            // The single {0} placeholder lines up with the one QueryString.Value argument after
            // the token. Adding a query parameter means adding both a placeholder and an argument
            // at the same position.
            return this.Get<ReplicationUpdateResponse<int?>>("api/v1/ReplicationAPI/GenerateDBBackupNumber?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<ReplicationUpdateResponse<bool>> GenerateManualChangeLog(object entity, CancellationToken cancellationToken)
        {
            // The entity is posted with object as its declared body type, so the compiler checks
            // nothing about its shape; only the contract the server expects decides whether it is
            // accepted.
            return this.PostAsJSon<ReplicationUpdateResponse<bool>, object>("api/v1/ReplicationAPI/GenerateManualChangeLog", entity, cancellationToken);
        }

        /// <summary>
        /// The response is a list, so a batch request yields a collection of
        /// ReplicationMultipleDocumentReqResponce items rather than the single
        /// ReplicationNewReqResponse that GenerateNewDocumentRequest returns.
        /// </summary>
        public Task<List<ReplicationMultipleDocumentReqResponce>> GenerateMultipleDocumentRequest(ReplicationMultipleDocumentRequest requestDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReplicationMultipleDocumentReqResponce>, ReplicationMultipleDocumentRequest>("api/v1/ReplicationAPI/GenerateMultipleDocumentRequest", requestDetails, cancellationToken);
        }

        /// <summary>
        /// GetNewExportImportRequest and SaveReleaseVersionHistory return the same
        /// ReplicationNewReqResponse type, so callers can read all three results the same way.
        /// </summary>
        public Task<ReplicationNewReqResponse> GenerateNewDocumentRequest(ReplicationDocumentRequest requestDetails, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ReplicationNewReqResponse, ReplicationDocumentRequest>("api/v1/ReplicationAPI/GenerateNewDocumentRequest", requestDetails, cancellationToken);
        }

        /// <summary>
        /// The TableFieldRequest is sent as a typed body, unlike GetFieldListByTableId below, which
        /// returns the same List&lt;FieldDetails&gt; from a single value in the query string.
        /// </summary>
        public Task<List<FieldDetails>> GetAllFieldsByStatus(TableFieldRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FieldDetails>, TableFieldRequest>("api/v1/ReplicationAPI/GetAllFieldsByStatus", request, cancellationToken);
        }

        /// <summary>
        /// The paging request is posted as object and the result is a PagedResponse wrapping a
        /// List. Several later paged calls repeat this pattern, and GetAvailableVesselsDetail
        /// returns this same response type from a different route.
        /// </summary>
        public Task<PagedResponse<List<ManageSiteDetail>>> GetAllSites(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManageSiteDetail>>, object>("api/v1/ReplicationAPI/GetAllSites", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// A GET with no query string and no body. The route text is kept exactly as written,
        /// because the server matches on it, not on the method name.
        /// </summary>
        public Task<bool> GetAllowQuickImportExpotStatus(CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/ReplicationAPI/GetAllowQuickImportExpotStatus", cancellationToken);
        }

        /// <summary>
        /// Same object-bodied paged pattern as GetAllSites, with ApplicationTrackerDetail rows in
        /// the page.
        /// </summary>
        public Task<PagedResponse<List<ApplicationTrackerDetail>>> GetApplicationTrackingListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ApplicationTrackerDetail>>, object>("api/v1/ReplicationAPI/GetApplicationTrackingListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The parameterless form of the table list. GetTableList below reads the same TableDetail
        /// type but narrows it with a searchText query value.
        /// </summary>
        public Task<List<TableDetail>> GetAvailableTableList(CancellationToken cancellationToken)
        {
            return this.Get<List<TableDetail>>("api/v1/ReplicationAPI/GetAvailableTableList", cancellationToken);
        }

        public Task<PagedResponse<List<ManageSiteDetail>>> GetAvailableVesselsDetail(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ManageSiteDetail>>, object>("api/v1/ReplicationAPI/GetAvailableVesselsDetail", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Another object-typed paged request. The page holds ChangeLogTrackingDetails items.
        /// </summary>
        public Task<PagedResponse<List<ChangeLogTrackingDetails>>> GetChangeLogTrackingDetailsList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ChangeLogTrackingDetails>>, object>("api/v1/ReplicationAPI/GetChangeLogTrackingDetailsList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Unlike the object-typed paged calls, this one takes
        /// CorePagedRequest&lt;ReplicationConflictRuleRequest&gt;, so the filter's shape is checked
        /// at compile time. SaveConflictRuleDetail posts ConflictRuleDetail items of the same type
        /// back.
        /// </summary>
        public Task<PagedResponse<List<ConflictRuleDetail>>> GetConflictRulesList(CorePagedRequest<ReplicationConflictRuleRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ConflictRuleDetail>>, CorePagedRequest<ReplicationConflictRuleRequest>>("api/v1/ReplicationAPI/GetConflictRulesList", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<ControlRoomDetail>>> GetControlRoomDetail(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ControlRoomDetail>>, object>("api/v1/ReplicationAPI/GetControlRoomDetail", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// A whole ReplicationPackageFilter object goes into one query value rather than a body, so
        /// how it turns into text is left entirely to QueryString.Value. The decimal? result allows
        /// a null answer.
        /// </summary>
        public Task<decimal?> GetControlRoomRptFltrViewValue(ReplicationPackageFilter reportViewFilter, CancellationToken cancellationToken)
        {
            return this.Get<decimal?>("api/v1/ReplicationAPI/GetControlRoomRptFltrViewValue?reportViewFilter={0}", cancellationToken, QueryString.Value(reportViewFilter));
        }

        /// <summary>
        /// requestNumber may be null. The template still carries requestNumber=, and the value is
        /// whatever QueryString.Value gives for null.
        /// </summary>
        public Task<List<DatabaseBackupHistoryDetail>> GetDatabaseBackupHistoryList(int? requestNumber, CancellationToken cancellationToken)
        {
            return this.Get<List<DatabaseBackupHistoryDetail>>("api/v1/ReplicationAPI/GetDatabaseBackupHistoryList?requestNumber={0}", cancellationToken, QueryString.Value(requestNumber));
        }

        /// <summary>
        /// The filter is typed as DatabaseHealthRecordFilter inside CorePagedRequest, so this paged
        /// call, too, is checked at compile time.
        /// </summary>
        public Task<PagedResponse<List<DatabaseHealthRecordDetail>>> GetDatabaseHealthRecordList(CorePagedRequest<DatabaseHealthRecordFilter> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<DatabaseHealthRecordDetail>>, CorePagedRequest<DatabaseHealthRecordFilter>>("api/v1/ReplicationAPI/GetDatabaseHealthRecordList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Returns IEnumerable rather than List, so a caller that needs indexing or a Count
        /// property has to build a list from it first.
        /// </summary>
        public Task<IEnumerable<DocumentHistoryDetails>> GetDocumentHistoryDetails(string documentId, CancellationToken cancellationToken)
        {
            return this.Get<IEnumerable<DocumentHistoryDetails>>("api/v1/ReplicationAPI/GetDocumentHistoryDetails?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        /// <summary>
        /// Paged event log rows. The rows are changed through DeleteEventLogs, MarkLogsAsReviewed
        /// and UpdateEventLogsComment, which all post an EventLogsCommentRequest.
        /// </summary>
        public Task<PagedResponse<List<EventLogDetail>>> GetEventLogDetailPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EventLogDetail>>, object>("api/v1/ReplicationAPI/GetEventLogDetailPaged", pagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<EventLogRuleDetail>>> GetEventLogsRulesList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<EventLogRuleDetail>>, object>("api/v1/ReplicationAPI/GetEventLogsRulesList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The page lists export and import requests. New ones are created through
        /// GetNewExportImportRequest, which is a POST despite its name.
        /// </summary>
        public Task<PagedResponse<List<ReplicationRequestListResponse>>> GetExportImportRequestList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ReplicationRequestListResponse>>, object>("api/v1/ReplicationAPI/GetExportImportRequestList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// This call uses both channels. isRegenerate is formatted into the route before the call,
        /// and pagedRequest goes in the body. For example, true gives a route ending in
        /// ?isRegenerate= followed by the text QueryString.Value returns for true.
        /// </summary>
        public Task<PagedResponse<List<PackageDetail>>> GetExportPackageListPaged(object pagedRequest, bool isRegenerate, CancellationToken cancellationToken)
        {
            // The query text is built here with string.Format, whereas Get calls pass their values
            // after the token. The same in-place formatting appears in three other posts below.
            return this.PostAsJSon<PagedResponse<List<PackageDetail>>, object>(string.Format("api/v1/ReplicationAPI/GetExportPackageListPaged?isRegenerate={0}", QueryString.Value(isRegenerate)), pagedRequest, cancellationToken);
        }

        /// <summary>
        /// FailedRecordsHistoryRequest is posted as the body and the result is a plain list with no
        /// paging wrapper, unlike GetFailedRecordListPaged below.
        /// </summary>
        public Task<List<FailedRecordsHistoryDetails>> GetFailedRecordHistory(FailedRecordsHistoryRequest failedRecordsRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<FailedRecordsHistoryDetails>, FailedRecordsHistoryRequest>("api/v1/ReplicationAPI/GetFailedRecordHistory", failedRecordsRequest, cancellationToken);
        }

        /// <summary>
        /// The page holds FailedRecordDetail items. GetTablesWithPKForFailedRecord returns the same
        /// type, but as an unpaged IEnumerable.
        /// </summary>
        public Task<PagedResponse<List<FailedRecordDetail>>> GetFailedRecordListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FailedRecordDetail>>, object>("api/v1/ReplicationAPI/GetFailedRecordListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// tableId is typed object and goes into {0}. GetTableAndFieldDetail and
        /// GetTableFieldRelation use the same single-value GET pattern.
        /// </summary>
        public Task<List<FieldDetails>> GetFieldListByTableId(object tableId, CancellationToken cancellationToken)
        {
            return this.Get<List<FieldDetails>>("api/v1/ReplicationAPI/GetFieldListByTableId?tableId={0}", cancellationToken, QueryString.Value(tableId));
        }

        /// <summary>
        /// The paged form of the field relationships. GetTableFieldRelation gives an unpaged list
        /// of the same type for one field.
        /// </summary>
        public Task<PagedResponse<List<FieldRelationshipsDetail>>> GetFieldRelationshipListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<FieldRelationshipsDetail>>, object>("api/v1/ReplicationAPI/GetFieldRelationshipListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Reads the HUB setup as a typed HUBSetupDetail. SaveHUBSetupDetail writes it back, but
        /// takes an object body.
        /// </summary>
        public Task<HUBSetupDetail> GetHUBSetupDetail(CancellationToken cancellationToken)
        {
            return this.Get<HUBSetupDetail>("api/v1/ReplicationAPI/GetHUBSetupDetail", cancellationToken);
        }

        /// <summary>
        /// The nullable result lets the server answer with null, so callers must not treat a
        /// missing answer as 0.
        /// </summary>
        public Task<int?> GetHUBSiteId(CancellationToken cancellationToken)
        {
            return this.Get<int?>("api/v1/ReplicationAPI/GetHUBSiteId", cancellationToken);
        }

        public Task<PagedResponse<List<ImportExportDocumentDetail>>> GetImportExportDocumentTrackingList(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ImportExportDocumentDetail>>, object>("api/v1/ReplicationAPI/GetImportExportDocumentTrackingList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Same response type as GetExportPackageListPaged, but with no isRegenerate value in the
        /// route.
        /// </summary>
        public Task<PagedResponse<List<PackageDetail>>> GetImportPackageListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PackageDetail>>, object>("api/v1/ReplicationAPI/GetImportPackageListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// A parameterless status check. The result is a plain bool, so this call has no null case.
        /// </summary>
        public Task<bool> GetIsArchiveApplicationExecuting(CancellationToken cancellationToken)
        {
            return this.Get<bool>("api/v1/ReplicationAPI/GetIsArchiveApplicationExecuting", cancellationToken);
        }

        /// <summary>
        /// Lookup lists come from three calls in this class: this POST with a
        /// LookupTableDataRequest, and the GETs for support categories and support issue types.
        /// </summary>
        public Task<List<Lookup>> GetLookupTableData(LookupTableDataRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, LookupTableDataRequest>("api/v1/ReplicationAPI/GetLookupTableData", request, cancellationToken);
        }

        /// <summary>
        /// Despite the Get prefix, the request is posted as a typed ReplicationNewRequest body, and
        /// the reply is a ReplicationNewReqResponse.
        /// </summary>
        public Task<ReplicationNewReqResponse> GetNewExportImportRequest(ReplicationNewRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ReplicationNewReqResponse, ReplicationNewRequest>("api/v1/ReplicationAPI/GetNewExportImportRequest", request, cancellationToken);
        }

        public Task<PagedResponse<List<NewRecordHistoryDetail>>> GetNewRecordHistoryListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<NewRecordHistoryDetail>>, object>("api/v1/ReplicationAPI/GetNewRecordHistoryListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a PackageHistoryRequest and gets an unpaged list of history rows.
        /// </summary>
        public Task<List<PackageHistoryDetails>> GetPackageHistory(PackageHistoryRequest packageRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PackageHistoryDetails>, PackageHistoryRequest>("api/v1/ReplicationAPI/GetPackageHistory", packageRequest, cancellationToken);
        }

        /// <summary>
        /// Posts a PackageRegenateRequest filter and gets an unpaged PackageDetail list, while
        /// GetPackageListPaged below returns PackageDetailResponse items inside a PagedResponse.
        /// </summary>
        public Task<List<PackageDetail>> GetPackageList(PackageRegenateRequest filter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PackageDetail>, PackageRegenateRequest>("api/v1/ReplicationAPI/GetPackageList", filter, cancellationToken);
        }

        public Task<PagedResponse<List<PackageDetailResponse>>> GetPackageListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PackageDetailResponse>>, object>("api/v1/ReplicationAPI/GetPackageListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Object-bodied paged request for package tracking rows.
        /// </summary>
        public Task<PagedResponse<List<PackageTrackerDetail>>> GetPackageTrackingListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PackageTrackerDetail>>, object>("api/v1/ReplicationAPI/GetPackageTrackingListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// versionNo fills {0} and isActive fills {1}, in that order; swapping the
        /// QueryString.Value arguments would send each value under the other's name. A null
        /// isActive is allowed by the type and passes through QueryString.Value like any other
        /// value.
        /// </summary>
        public Task<List<ReleaseVersionHistoryDetail>> GetReleaseVersionHistoryList(string versionNo, bool? isActive, CancellationToken cancellationToken)
        {
            return this.Get<List<ReleaseVersionHistoryDetail>>("api/v1/ReplicationAPI/GetReleaseVersionHistoryList?versionNo={0}&isActive={1}", cancellationToken, QueryString.Value(versionNo), QueryString.Value(isActive));
        }

        public Task<List<ReplicatingVesselDetailsResponse>> GetReplicatingVesselDetails(ReplicatingVesselDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReplicatingVesselDetailsResponse>, ReplicatingVesselDetailsRequest>("api/v1/ReplicationAPI/GetReplicatingVesselDetails", request, cancellationToken);
        }

        /// <summary>
        /// A typed ReplicationDetailRequest filter. GetReplicationDetailForVessel returns the same
        /// page type from a bare string filter.
        /// </summary>
        public Task<PagedResponse<List<ReplicationDetail>>> GetReplicationDetail(CorePagedRequest<ReplicationDetailRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ReplicationDetail>>, CorePagedRequest<ReplicationDetailRequest>>("api/v1/ReplicationAPI/GetReplicationDetail", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// The filter here is a bare string inside CorePagedRequest&lt;string&gt;.
        /// GetTechnicalOfficeListPaged uses the same request shape for a different result.
        /// </summary>
        public Task<PagedResponse<List<ReplicationDetail>>> GetReplicationDetailForVessel(CorePagedRequest<string> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<ReplicationDetail>>, CorePagedRequest<string>>("api/v1/ReplicationAPI/GetReplicationDetailForVessel", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Uses the same request type as GetReplicationDetailsForDashboardSummary, so one request
        /// object can be sent to both routes, one returning detail rows and the other summary rows.
        /// </summary>
        public Task<List<ReplicationDetailsForDashboardResponse>> GetReplicationDetailsForDashboard(ReplicationDetailsForDashboardRequest parameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReplicationDetailsForDashboardResponse>, ReplicationDetailsForDashboardRequest>("api/v1/ReplicationAPI/GetReplicationDetailsForDashboard", parameter, cancellationToken);
        }

        public Task<List<ReplicationDetailsForDashboardSummaryResponse>> GetReplicationDetailsForDashboardSummary(ReplicationDetailsForDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ReplicationDetailsForDashboardSummaryResponse>, ReplicationDetailsForDashboardRequest>("api/v1/ReplicationAPI/GetReplicationDetailsForDashboardSummary", request, cancellationToken);
        }

        /// <summary>
        /// Object-bodied paged request for running process rows.
        /// </summary>
        public Task<PagedResponse<List<RunningProcessDetail>>> GetRunningProcessListPaged(object pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RunningProcessDetail>>, object>("api/v1/ReplicationAPI/GetRunningProcessListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// A parameterless GET for the full scheduler list. GetSchedulerFrequencyDetail reads a
        /// single frequency object instead.
        /// </summary>
        public Task<List<SchedulerDetail>> GetSchedulerDetailList(CancellationToken cancellationToken)
        {
            return this.Get<List<SchedulerDetail>>("api/v1/ReplicationAPI/GetSchedulerDetailList", cancellationToken);
        }

        public Task<SchedulerFrequencyDetail> GetSchedulerFrequencyDetail(CancellationToken cancellationToken)
        {
            return this.Get<SchedulerFrequencyDetail>("api/v1/ReplicationAPI/GetSchedulerFrequencyDetail", cancellationToken);
        }

        /// <summary>
        /// Two object-typed values go into the query string, dBBackup as {0} and hostName as {1}.
        /// Both rely on QueryString.Value to turn them into text.
        /// </summary>
        public Task<List<ReplicationSharedPathResult>> GetSharedPathForReplication(object dBBackup, object hostName, CancellationToken cancellationToken)
        {
            return this.Get<List<ReplicationSharedPathResult>>("api/v1/ReplicationAPI/GetSharedPathForReplication?dBBackup={0}&hostName={1}", cancellationToken, QueryString.Value(dBBackup), QueryString.Value(hostName));
        }

        /// <summary>
        /// One of two ways to fetch a ManageSiteDetail: this one by a string vesselId, and
        /// GetSiteDetailBySiteId by an int siteId, each on its own route.
        /// </summary>
        public Task<ManageSiteDetail> GetSiteDetailById(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<ManageSiteDetail>("api/v1/ReplicationAPI/GetSiteDetailById?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<ManageSiteDetail> GetSiteDetailBySiteId(int siteId, CancellationToken cancellationToken)
        {
            return this.Get<ManageSiteDetail>("api/v1/ReplicationAPI/GetSiteDetailBySiteId?siteId={0}", cancellationToken, QueryString.Value(siteId));
        }

        /// <summary>
        /// The site search filter is typed as SiteSearchRequest. GetSiteDetailWithCompanyListPaged
        /// returns the same page type from a different filter.
        /// </summary>
        public Task<PagedResponse<List<SiteDetail>>> GetSiteDetailListPaged(CorePagedRequest<SiteSearchRequest> corepagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SiteDetail>>, CorePagedRequest<SiteSearchRequest>>("api/v1/ReplicationAPI/GetSiteDetailListPaged", corepagedRequest, cancellationToken);
        }

        public Task<PagedResponse<List<SiteDetail>>> GetSiteDetailWithCompanyListPaged(CorePagedRequest<SiteDetailsWithCompanyRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<SiteDetail>>, CorePagedRequest<SiteDetailsWithCompanyRequest>>("api/v1/ReplicationAPI/GetSiteDetailWithCompanyListPaged", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// Package rows for sites come back in a page of PackageDetail, the same item type as the
        /// export and import package lists.
        /// </summary>
        public Task<PagedResponse<List<PackageDetail>>> GetSitePackageDetailList(CorePagedRequest<SitePackagesRequest> pagedRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PackageDetail>>, CorePagedRequest<SitePackagesRequest>>("api/v1/ReplicationAPI/GetSitePackageDetailList", pagedRequest, cancellationToken);
        }

        /// <summary>
        /// A parameterless lookup list. Its ids can feed the supportCategoryId argument of
        /// GetSupportIssueTypes.
        /// </summary>
        public Task<List<Lookup>> GetSupportCategories(CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ReplicationAPI/GetSupportCategories", cancellationToken);
        }

        /// <summary>
        /// supportId is typed object, the same as in ResolveSupportIssue, so any id type compiles
        /// and is turned into text by QueryString.Value.
        /// </summary>
        public Task<List<SupportIssueHistoryResponse>> GetSupportIssueHistory(object supportId, CancellationToken cancellationToken)
        {
            return this.Get<List<SupportIssueHistoryResponse>>("api/v1/ReplicationAPI/GetSupportIssueHistory?supportId={0}", cancellationToken, QueryString.Value(supportId));
        }

        /// <summary>
        /// The search criteria travel as a typed POST body rather than query values, and the result
        /// is unpaged.
        /// </summary>
        public Task<List<SupportRemarksSearchResponse>> GetSupportIssueSearch(SupportRemarksSearchRequest requestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SupportRemarksSearchResponse>, SupportRemarksSearchRequest>("api/v1/ReplicationAPI/GetSupportIssueSearch", requestParameter, cancellationToken);
        }

        /// <summary>
        /// supportCategoryId is an int, so it is never null here. For example, 3 fills {0} with
        /// QueryString.Value(3).
        /// </summary>
        public Task<List<Lookup>> GetSupportIssueTypes(int supportCategoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<Lookup>>("api/v1/ReplicationAPI/GetSupportIssueTypes?supportCategoryId={0}", cancellationToken, QueryString.Value(supportCategoryId));
        }

        /// <summary>
        /// Returns one TableFieldDetail for the selected table id. GetTableAndFieldListPaged below
        /// returns pages of the same type.
        /// </summary>
        public Task<TableFieldDetail> GetTableAndFieldDetail(object selectedTableId, CancellationToken cancellationToken)
        {
            return this.Get<TableFieldDetail>("api/v1/ReplicationAPI/GetTableAndFieldDetail?selectedTableId={0}", cancellationToken, QueryString.Value(selectedTableId));
        }

        public Task<PagedResponse<List<TableFieldDetail>>> GetTableAndFieldListPaged(string keyword, object pagedRequest, CancellationToken cancellationToken)
        {
            // keyword is formatted into the route while pagedRequest is posted. For example,
            // "pump" gives a route ending in ?keyword= followed by QueryString.Value("pump"); a
            // null keyword also goes through QueryString.Value.
            return this.PostAsJSon<PagedResponse<List<TableFieldDetail>>, object>(string.Format("api/v1/ReplicationAPI/GetTableAndFieldListPaged?keyword={0}", QueryString.Value(keyword)), pagedRequest, cancellationToken);
        }

        public Task<List<FieldRelationshipsDetail>> GetTableFieldRelation(object fieldId, CancellationToken cancellationToken)
        {
            return this.Get<List<FieldRelationshipsDetail>>("api/v1/ReplicationAPI/GetTableFieldRelation?fieldId={0}", cancellationToken, QueryString.Value(fieldId));
        }

        /// <summary>
        /// searchText fills {0}. GetAvailableTableList is the variant without search text.
        /// </summary>
        public Task<List<TableDetail>> GetTableList(string searchText, CancellationToken cancellationToken)
        {
            return this.Get<List<TableDetail>>("api/v1/ReplicationAPI/GetTableList?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }

        /// <summary>
        /// failedRecordIds is one string, so a set of ids has to be combined into it before the
        /// call. The result is an IEnumerable, not a list.
        /// </summary>
        public Task<IEnumerable<FailedRecordDetail>> GetTablesWithPKForFailedRecord(string failedRecordIds, CancellationToken cancellationToken)
        {
            return this.Get<IEnumerable<FailedRecordDetail>>("api/v1/ReplicationAPI/GetTablesWithPKForFailedRecord?failedRecordIds={0}", cancellationToken, QueryString.Value(failedRecordIds));
        }

        public Task<PagedResponse<List<RepCompanyDetail>>> GetTechnicalOfficeListPaged(CorePagedRequest<string> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<RepCompanyDetail>>, CorePagedRequest<string>>("api/v1/ReplicationAPI/GetTechnicalOfficeListPaged", request, cancellationToken);
        }

        /// <summary>
        /// The int? result allows the server to answer null, which is different from any number it
        /// may return.
        /// </summary>
        public Task<int?> GetTransferToOfficeStatus(CancellationToken cancellationToken)
        {
            return this.Get<int?>("api/v1/ReplicationAPI/GetTransferToOfficeStatus", cancellationToken);
        }

        public Task<VesselDatabaseReport> GetVesselDatabaseHealthReport(CancellationToken cancellationToken)
        {
            return this.Get<VesselDatabaseReport>("api/v1/ReplicationAPI/GetVesselDatabaseHealthReport", cancellationToken);
        }

        /// <summary>
        /// A null value is allowed and goes to QueryString.Value like any other value; the
        /// parameterless overload below relies on that.
        /// </summary>
        public Task<List<VesselProfilerDetail>> GetVesselProfilerDetail(bool? value, CancellationToken cancellationToken)
        {
            return this.Get<List<VesselProfilerDetail>>("api/v1/ReplicationAPI/GetVesselProfilerDetail?value={0}", cancellationToken, QueryString.Value(value));
        }

        public Task<List<VesselProfilerDetail>> GetVesselProfilerDetail(CancellationToken token)
        {
            // default(bool?) is null, so GetVesselProfilerDetail(token) sends the same request as
            // GetVesselProfilerDetail(null, token).
            return this.GetVesselProfilerDetail(default(bool?), token);
        }

        /// <summary>
        /// A null selectedProfileId is allowed by the type, and the template keeps
        /// selectedProfileId= with whatever QueryString.Value returns for null.
        /// </summary>
        public Task<VesselProfilerDetail> GetVesselProfilerDetailById(int? selectedProfileId, CancellationToken cancellationToken)
        {
            return this.Get<VesselProfilerDetail>("api/v1/ReplicationAPI/GetVesselProfilerDetailById?selectedProfileId={0}", cancellationToken, QueryString.Value(selectedProfileId));
        }

        public Task<SiteDetail> GetVesselReplicationDetail(CancellationToken cancellationToken)
        {
            return this.Get<SiteDetail>("api/v1/ReplicationAPI/GetVesselReplicationDetail", cancellationToken);
        }

        /// <summary>
        /// A parameterless GET returning one summary object.
        /// </summary>
        public Task<VesselReplicationSummaryDetail> GetVesselReplicationSummary(CancellationToken cancellationToken)
        {
            return this.Get<VesselReplicationSummaryDetail>("api/v1/ReplicationAPI/GetVesselReplicationSummary", cancellationToken);
        }

        public Task<bool> IgnoreDocuments(bool isvessel, object documentToIgnoreList, CancellationToken cancellationToken)
        {
            // isvessel is formatted into the route, while the object list is posted as the body.
            // For example, false gives a route ending in ?isvessel= followed by
            // QueryString.Value(false).
            return this.PostAsJSon<bool, object>(string.Format("api/v1/ReplicationAPI/IgnoreDocuments?isvessel={0}", QueryString.Value(isvessel)), documentToIgnoreList, cancellationToken);
        }

        public Task<bool> MarkLogsAsReviewed(EventLogsCommentRequest request, CancellationToken cancellationToken)
        {
            // Same body type as DeleteEventLogs and UpdateEventLogsComment; only the route
            // differs.
            return this.PostAsJSon<bool, EventLogsCommentRequest>("api/v1/ReplicationAPI/MarkLogsAsReviewed", request, cancellationToken);
        }

        public Task<bool> ReflagFailedRecord(List<ReflagFailedRecordRequest> reflagFailedRecordList, object value, CancellationToken cancellationToken)
        {
            // The typed list of ReflagFailedRecordRequest goes in the body, and the object value
            // is formatted into the query text before the post.
            return this.PostAsJSon<bool, List<ReflagFailedRecordRequest>>(string.Format("api/v1/ReplicationAPI/ReflagFailedRecord?value={0}", QueryString.Value(value)), reflagFailedRecordList, cancellationToken);
        }

        public Task<bool> RegenerateOutPackagesV2(RegenerateOutPackagesRequest regenerateOutPackagesRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, RegenerateOutPackagesRequest>("api/v1/ReplicationAPI/RegenerateOutPackagesV2", regenerateOutPackagesRequest, cancellationToken);
        }

        /// <summary>
        /// The items to remove are posted as object. SaveTableFieldRelation, by contrast, requires
        /// a typed List&lt;FieldRelationshipsDetail&gt;.
        /// </summary>
        public Task<bool> RemoveTableFieldRelation(object selectedItems, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/ReplicationAPI/RemoveTableFieldRelation", selectedItems, cancellationToken);
        }

        public Task<ReplicationUpdateResponse<bool>> RequestMisssingPackage(object siteId, CancellationToken cancellationToken)
        {
            // siteId is typed object and sent in the query. The bool result comes wrapped in
            // ReplicationUpdateResponse rather than returned bare.
            return this.Get<ReplicationUpdateResponse<bool>>("api/v1/ReplicationAPI/RequestMisssingPackage?siteId={0}", cancellationToken, QueryString.Value(siteId));
        }

        public Task<bool> ResolveSupportIssue(object supportId, string resolveRemarks, CancellationToken cancellationToken)
        {
            // supportId fills {0} and resolveRemarks fills {1}, in argument order, and both travel
            // in the query string rather than a body.
            return this.Get<bool>("api/v1/ReplicationAPI/ResolveSupportIssue?supportId={0}&resolveRemarks={1}", cancellationToken, QueryString.Value(supportId), QueryString.Value(resolveRemarks));
        }

        public Task<bool> SaveColumnsMapping(object selectedTableId, object allMapUnmapColumns, CancellationToken cancellationToken)
        {
            // Both values go in the query string through QueryString.Value, selectedTableId as {0}
            // and allMapUnmapColumns as {1}, so however the column set becomes text is left to
            // that helper.
            return this.Get<bool>("api/v1/ReplicationAPI/SaveColumnsMapping?selectedTableId={0}&allMapUnmapColumns={1}", cancellationToken, QueryString.Value(selectedTableId), QueryString.Value(allMapUnmapColumns));
        }

        public Task<bool> SaveConflictRuleDetail(ConflictRuleDetail data, CancellationToken cancellationToken)
        {
            // Posts a typed ConflictRuleDetail, the same item type that GetConflictRulesList
            // returns, so a fetched row can be sent back after editing.
            return this.PostAsJSon<bool, ConflictRuleDetail>("api/v1/ReplicationAPI/SaveConflictRuleDetail", data, cancellationToken);
        }

        public Task<bool> SaveEventLogRuleDetail(object data, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/ReplicationAPI/SaveEventLogRuleDetail", data, cancellationToken);
        }

        public Task<bool> SaveHUBSetupDetail(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/ReplicationAPI/SaveHUBSetupDetail", entity, cancellationToken);
        }

        public Task<bool> SavePackageGeneration(long packageId, object value, CancellationToken cancellationToken)
        {
            // packageId is a long and is never null; value is an object placed in {1} after it.
            return this.Get<bool>("api/v1/ReplicationAPI/SavePackageGeneration?packageId={0}&value={1}", cancellationToken, QueryString.Value(packageId), QueryString.Value(value));
        }

        public Task<ReplicationNewReqResponse> SaveReleaseVersionHistory(ReleaseVersionHistoryDetail data, CancellationToken cancellationToken)
        {
            // Shares ReplicationNewReqResponse with the two document and request generation calls,
            // although it saves a release version record.
            return this.PostAsJSon<ReplicationNewReqResponse, ReleaseVersionHistoryDetail>("api/v1/ReplicationAPI/SaveReleaseVersionHistory", data, cancellationToken);
        }

        public Task<ReplicationUpdateResponse<bool>> SaveSiteDetail(object entity, CancellationToken cancellationToken)
        {
            // Same body and response types as UpdateSiteDetail; only the route tells the server
            // which operation to run.
            return this.PostAsJSon<ReplicationUpdateResponse<bool>, object>("api/v1/ReplicationAPI/SaveSiteDetail", entity, cancellationToken);
        }

        public Task<ReplicationSaveResponse> SaveSupportIssue(SupportRemarksSaveRequest saveObj, CancellationToken cancellationToken)
        {
            // SaveSupportIssue is the only method here that returns ReplicationSaveResponse.
            return this.PostAsJSon<ReplicationSaveResponse, SupportRemarksSaveRequest>("api/v1/ReplicationAPI/SaveSupportIssue", saveObj, cancellationToken);
        }

        public Task<bool> SaveTableFieldMapping(object entity, CancellationToken cancellationToken)
        {
            // Same object body as UpdateTableFieldMapping below, with a different route.
            return this.PostAsJSon<bool, object>("api/v1/ReplicationAPI/SaveTableFieldMapping", entity, cancellationToken);
        }

        public Task<bool> SaveTableFieldRelation(List<FieldRelationshipsDetail> fieldRelationshipsDetail, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<FieldRelationshipsDetail>>("api/v1/ReplicationAPI/SaveTableFieldRelation", fieldRelationshipsDetail, cancellationToken);
        }

        public Task<ReplicationUpdateResponse<bool>> SaveVesselProfileDetail(object entity, CancellationToken cancellationToken)
        {
            // The object-typed profile entity gets a wrapped bool back, as SaveSiteDetail and
            // UpdateSiteDetail do.
            return this.PostAsJSon<ReplicationUpdateResponse<bool>, object>("api/v1/ReplicationAPI/SaveVesselProfileDetail", entity, cancellationToken);
        }

        public Task<bool> SetQuickImportExportFlag(bool isAllowImportExport, CancellationToken cancellationToken)
        {
            // The setter paired with GetAllowQuickImportExpotStatus. The flag goes in the query
            // string of a GET rather than in a body.
            return this.Get<bool>("api/v1/ReplicationAPI/SetQuickImportExportFlag?isAllowImportExport={0}", cancellationToken, QueryString.Value(isAllowImportExport));
        }

        public Task<bool> UpdateEventLogsComment(EventLogsCommentRequest request, CancellationToken cancellationToken)
        {
            // Third call taking EventLogsCommentRequest, next to DeleteEventLogs and
            // MarkLogsAsReviewed.
            return this.PostAsJSon<bool, EventLogsCommentRequest>("api/v1/ReplicationAPI/UpdateEventLogsComment", request, cancellationToken);
        }

        public Task<bool> UpdateFailedRecordStatus(UpdateFailedRecordInfo updateFailedRecordInfo, CancellationToken cancellationToken)
        {
            // The typed UpdateFailedRecordInfo is posted as the body, and the result is a plain
            // bool.
            return this.PostAsJSon<bool, UpdateFailedRecordInfo>("api/v1/ReplicationAPI/UpdateFailedRecordStatus", updateFailedRecordInfo, cancellationToken);
        }

        public Task<ReplicationUpdateResponse<bool>> UpdateSiteDetail(object entity, CancellationToken cancellationToken)
        {
            // Mirrors SaveSiteDetail in body and response types, posting to its own route.
            return this.PostAsJSon<ReplicationUpdateResponse<bool>, object>("api/v1/ReplicationAPI/UpdateSiteDetail", entity, cancellationToken);
        }

        public Task<bool> UpdateTableFieldMapping(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/ReplicationAPI/UpdateTableFieldMapping", entity, cancellationToken);
        }

        public Task<bool?> VerifyIsServer(object hostName, CancellationToken cancellationToken)
        {
            // The bool? result has three outcomes, true, false and null, so callers must decide
            // what a null answer means. hostName is typed object and fills {0}.
            return this.Get<bool?>("api/v1/ReplicationAPI/VerifyIsServer?hostName={0}", cancellationToken, QueryString.Value(hostName));
        }

        public Task<bool> VerifyServerIsHUB(CancellationToken cancellationToken)
        {
            // Unlike VerifyIsServer, this check returns a plain bool with no null case, and it
            // sends no query values.
            return this.Get<bool>("api/v1/ReplicationAPI/VerifyServerIsHUB", cancellationToken);
        }
    }
}
