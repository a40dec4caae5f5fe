/*
 * Exposes the VesselHDMAPI routes as typed asynchronous calls. Each method is a one-line
 * pass-through to the base WebApiService Get or PostAsJSon and keeps no state beyond what the
 * constructor hands the base class. Reads keyed by one id give Get a path template with {0} and
 * the QueryString.Value of the argument, so Get fills the placeholder. Every write and most reads
 * post a request object through PostAsJSon; its first type argument is the expected response and
 * its second is the payload type. Where a bool value flag is needed, string.Format puts it into
 * the query here before posting. No method is async, so each returns the base task unawaited.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common.Login;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Model.VesselHDM;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselHDMAPI web API at the address in appSettings["VesselHDMService"].
    /// </summary>
    public class VesselHDMServiceCoreAPI : WebApiService, IVesselHDMServiceCoreAPI
    {
        /// <summary>
        /// ConfigurationManager.AppSettings returns null when the VesselHDMService key is absent.
        /// That address, requiresToken: true, the token and the logger all go to WebApiService,
        /// because this class does no HTTP work of its own.
        /// </summary>
        public VesselHDMServiceCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselHDMService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// string.Format places QueryString.Value(value) in {0} before the call, entity becomes the
        /// JSON payload, and the reply is read as UpdateResponse&lt;HotelDefectWorkOrder&gt;.
        /// </summary>
        public Task<UpdateResponse<HotelDefectWorkOrder>> AddEditHotelDefectWorkOrder(HotelDefectWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HotelDefectWorkOrder>, HotelDefectWorkOrder>(string.Format("api/v1/VesselHDMAPI/AddEditHotelDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The whole responsibility list is posted in one request with the value flag in the query,
        /// and a single UpdateResponse&lt;bool&gt; comes back for the batch.
        /// </summary>
        public Task<UpdateResponse<bool>> AssignResponsibilityToDefect(List<AssignHDMResponsibility> assignResponsibilityList, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<AssignHDMResponsibility>>(string.Format("api/v1/VesselHDMAPI/AssignResponsibilityToDefect?value={0}", QueryString.Value(value)), assignResponsibilityList, cancellationToken);
        }

        /// <summary>
        /// The template is not formatted here: the route and QueryString.Value(componentId) go to
        /// Get separately, and Get fills {0}.
        /// </summary>
        public Task<CopyComponentResponse> CanCopyHMMComponentDetails(string componentId, CancellationToken cancellationToken)
        {
            return this.Get<CopyComponentResponse>("api/v1/VesselHDMAPI/CanCopyHMMComponentDetails?componentId={0}", cancellationToken, QueryString.Value(componentId));
        }

        /// <summary>
        /// Posts the CopyComponentRequest to a fixed path with no query values and reads back
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> CopyHMMComponentDetails(CopyComponentRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, CopyComponentRequest>("api/v1/VesselHDMAPI/CopyHMMComponentDetails", entity, cancellationToken);
        }

        /// <summary>
        /// entity is typed object, so whatever the caller passes is serialized as it is; only the
        /// value flag is added to the query.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteHotelDefect(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselHDMAPI/DeleteHotelDefect?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Unlike DeleteHotelDefect, this sends no value flag; the request object alone forms the
        /// POST payload.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteHotelDefectJob(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/VesselHDMAPI/DeleteHotelDefectJob", request, cancellationToken);
        }

        /// <summary>
        /// The reply is read directly as a string, not wrapped in UpdateResponse.
        /// </summary>
        public Task<string> GetAutoAssignDepartment(HotelDefectAutoAssignDepartmentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, HotelDefectAutoAssignDepartmentRequest>("api/v1/VesselHDMAPI/GetAutoAssignDepartment", request, cancellationToken);
        }

        /// <summary>
        /// Reads one vessel's department list through Get, passing vesselId for {0};
        /// SaveAutoAssignDepartments posts a list of the same AutoAssignDepartment type.
        /// </summary>
        public Task<List<AutoAssignDepartment>> GetAutoAssignDepartments(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<AutoAssignDepartment>>("api/v1/VesselHDMAPI/GetAutoAssignDepartments?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The full list goes in one call, so the result is a single UpdateResponse&lt;bool&gt;
        /// rather than one per item.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveAutoAssignDepartments(List<AutoAssignDepartment> autoAssignDepartments, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, List<AutoAssignDepartment>>("api/v1/VesselHDMAPI/SaveAutoAssignDepartments", autoAssignDepartments, cancellationToken);
        }

        /// <summary>
        /// A POST is used even though this only reads data, so the object-typed request can carry
        /// any filter shape in the payload.
        /// </summary>
        public Task<List<HDMComponentDetailResponse>> GetCabins(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentDetailResponse>, object>("api/v1/VesselHDMAPI/GetCabins", request, cancellationToken);
        }

        /// <summary>
        /// The selected UserMenuItem itself is the payload; the route takes no query values.
        /// </summary>
        public Task<List<CompletedHMMWODetailForApproval>> GetCompletedHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CompletedHMMWODetailForApproval>, UserMenuItem>("api/v1/VesselHDMAPI/GetCompletedHMMWorkOrder", selectedVessel, cancellationToken);
        }

        /// <summary>
        /// Same request and response shape as GetCabins: an object payload posted and a list of
        /// HDMComponentDetailResponse read back.
        /// </summary>
        public Task<List<HDMComponentDetailResponse>> GetComponentsBySection(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMComponentDetailResponse>, object>("api/v1/VesselHDMAPI/GetComponentsBySection", request, cancellationToken);
        }

        /// <summary>
        /// vesselId passes through QueryString.Value to fill {0}, and Get deserializes the reply as
        /// a list of RetrieveJobDetail.
        /// </summary>
        public Task<List<RetrieveJobDetail>> GetDeletedHotelJobs(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<RetrieveJobDetail>>("api/v1/VesselHDMAPI/GetDeletedHotelJobs?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// The HDMAuditLogDetailRequest is posted and the reply is read as a list of
        /// HotelDefectAuditLogDetail.
        /// </summary>
        public Task<List<HotelDefectAuditLogDetail>> GetHDMAuditLogDetail(HDMAuditLogDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectAuditLogDetail>, HDMAuditLogDetailRequest>("api/v1/VesselHDMAPI/GetHDMAuditLogDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reads a single HDMComponentDetails; SaveHDMComponent posts that same type back with a
        /// value flag.
        /// </summary>
        public Task<HDMComponentDetails> GetHDMComponent(GetHDMComponentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HDMComponentDetails, GetHDMComponentRequest>("api/v1/VesselHDMAPI/GetHDMComponent", request, cancellationToken);
        }

        /// <summary>
        /// The single id is the only query value; the reply is one HDMWorkOrder, not a list.
        /// </summary>
        public Task<HDMWorkOrder> GetHDMJobDetails(string id, CancellationToken cancellationToken)
        {
            return this.Get<HDMWorkOrder>("api/v1/VesselHDMAPI/GetHDMJobDetails?id={0}", cancellationToken, QueryString.Value(id));
        }

        /// <summary>
        /// Paging follows the shared pattern: the filter is wrapped in CorePagedRequest&lt;T&gt;
        /// and the result comes back as PagedResponse&lt;List&lt;T&gt;&gt;.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectMaintenanceHistoryResponse>>> GetHDMMaintenanceHistory(CorePagedRequest<HotelDefectMaintenanceHistoryRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectMaintenanceHistoryResponse>>, CorePagedRequest<HotelDefectMaintenanceHistoryRequest>>("api/v1/VesselHDMAPI/GetHDMMaintenanceHistory", request, cancellationToken);
        }

        /// <summary>
        /// Posts the RelatedJobsDetailRequest and reads back a list of HDMRelatedJobDetail.
        /// </summary>
        public Task<List<HDMRelatedJobDetail>> GetHDMRelatedJobs(RelatedJobsDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMRelatedJobDetail>, RelatedJobsDetailRequest>("api/v1/VesselHDMAPI/GetHDMRelatedJobs", request, cancellationToken);
        }

        /// <summary>
        /// vesselId fills {0} by way of QueryString.Value, and the reply is a list of
        /// TriggerStandingWorkOrder.
        /// </summary>
        public Task<List<TriggerStandingWorkOrder>> GetHDMStandingWorkOrder(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<TriggerStandingWorkOrder>>("api/v1/VesselHDMAPI/GetHDMStandingWorkOrder?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// Shares its result type with GetMaintenanceHistoryStats but uses its own route and a
        /// query key named vesselId.
        /// </summary>
        public Task<List<HotelDefectWorkOrderStatistic>> GetHDMStatistics(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<List<HotelDefectWorkOrderStatistic>>("api/v1/VesselHDMAPI/GetHDMStatistics?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        /// <summary>
        /// identifier is typed object and still goes through QueryString.Value, so its conversion
        /// to text for {0} depends on that helper.
        /// </summary>
        public Task<List<ResponsibleRankDetail>> GetHDMVesselResponsibleRanks(object identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<ResponsibleRankDetail>>("api/v1/VesselHDMAPI/GetHDMVesselResponsibleRanks?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The request is typed object, while the result is still read as a paged list of
        /// HotelDefectWorkBasketResponse.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectWorkBasketResponse>>> GetHDMWorkBasketSearchResponse(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectWorkBasketResponse>>, object>("api/v1/VesselHDMAPI/GetHDMWorkBasketSearchResponse", request, cancellationToken);
        }

        /// <summary>
        /// GetHDMWorkOrderDetailForReport, GetHotelWOSpecification and this method all read
        /// HDMReportWorkOrder from different routes; this one needs a typed
        /// GetHDMWorkHistoryDetailsRequest.
        /// </summary>
        public Task<HDMReportWorkOrder> GetHDMWorkHistoryDetails(GetHDMWorkHistoryDetailsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HDMReportWorkOrder, GetHDMWorkHistoryDetailsRequest>("api/v1/VesselHDMAPI/GetHDMWorkHistoryDetails", request, cancellationToken);
        }

        /// <summary>
        /// Same result type as GetHDMWorkHistoryDetails, but the request is typed object.
        /// </summary>
        public Task<HDMReportWorkOrder> GetHDMWorkOrderDetailForReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HDMReportWorkOrder, object>("api/v1/VesselHDMAPI/GetHDMWorkOrderDetailForReport", request, cancellationToken);
        }

        /// <summary>
        /// The job description comes back as a bare string; SaveHMMVesselJobDescription posts its
        /// update and reads UpdateResponse&lt;string&gt;.
        /// </summary>
        public Task<string> GetHMMVesselJobDescription(GetHMMVesselJobDescriptionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, GetHMMVesselJobDescriptionRequest>("api/v1/VesselHDMAPI/GetHMMVesselJobDescription", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed header request and reads one HotelDefectWOHeaderDetail.
        /// </summary>
        public Task<HotelDefectWOHeaderDetail> GetHMMWOHeaderDetail(GetHMMWOHeaderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectWOHeaderDetail, GetHMMWOHeaderDetailRequest>("api/v1/VesselHDMAPI/GetHMMWOHeaderDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reads HDMWorkOrderMappedSpares, the same item type that SaveHMMWorkOrderRequiredSpares
        /// returns inside its UpdateResponse list.
        /// </summary>
        public Task<List<HDMWorkOrderMappedSpares>> GetHMMWORequiredSpares(HMMWORequiredSparesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HDMWorkOrderMappedSpares>, HMMWORequiredSparesRequest>("api/v1/VesselHDMAPI/GetHMMWORequiredSpares", request, cancellationToken);
        }

        /// <summary>
        /// hdrId is the only query value; the reply is one RescheduleHMMWorkOrder.
        /// </summary>
        public Task<RescheduleHMMWorkOrder> GetHMMWORescheduleDetail(string hdrId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleHMMWorkOrder>("api/v1/VesselHDMAPI/GetHMMWORescheduleDetail?hdrId={0}", cancellationToken, QueryString.Value(hdrId));
        }

        /// <summary>
        /// The object-typed request is posted and the reply is read as one
        /// HotelDefectWORescheduleHeaderDetail.
        /// </summary>
        public Task<HotelDefectWORescheduleHeaderDetail> GetHMMWORescheduleHeaderDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectWORescheduleHeaderDetail, object>("api/v1/VesselHDMAPI/GetHMMWORescheduleHeaderDetail", request, cancellationToken);
        }

        /// <summary>
        /// The reply type matches the payload of SaveHMMWorkOrderResponsibility's UpdateResponse,
        /// so a read result can be edited and posted back.
        /// </summary>
        public Task<HMMWorkOrderResponsibilityDetail> GetHMMWOResponsibilityDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HMMWorkOrderResponsibilityDetail, object>("api/v1/VesselHDMAPI/GetHMMWOResponsibilityDetails", request, cancellationToken);
        }

        /// <summary>
        /// The log is read as a list of the same RescheduleHMMWorkOrder type that the reschedule
        /// calls post.
        /// </summary>
        public Task<List<RescheduleHMMWorkOrder>> GetHMMWorkOrderRescheduleLog(HMMWorkOrderRescheduleLogRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RescheduleHMMWorkOrder>, HMMWorkOrderRescheduleLogRequest>("api/v1/VesselHDMAPI/GetHMMWorkOrderRescheduleLog", request, cancellationToken);
        }

        /// <summary>
        /// Despite the name, the cabin id travels inside the posted object, not in the query; the
        /// reply is a list of Lookup.
        /// </summary>
        public Task<List<Lookup>> GetHierarchyByCabinId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<Lookup>, object>("api/v1/VesselHDMAPI/GetHierarchyByCabinId", request, cancellationToken);
        }

        /// <summary>
        /// The attribute codes go as a JSON list in the payload, and the reply holds one
        /// HotelDefectAttributeDetail list.
        /// </summary>
        public Task<List<HotelDefectAttributeDetail>> GetHotelDefectAttribute(List<HotelDefectAttribute> lookupCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectAttributeDetail>, List<HotelDefectAttribute>>("api/v1/VesselHDMAPI/GetHotelDefectAttribute", lookupCodes, cancellationToken);
        }

        /// <summary>
        /// Reads the same HotelDefectWorkBasketResponse items as the work basket search, but as a
        /// plain list with no paging wrapper.
        /// </summary>
        public Task<List<HotelDefectWorkBasketResponse>> GetHotelDefectHistory(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectWorkBasketResponse>, object>("api/v1/VesselHDMAPI/GetHotelDefectHistory", request, cancellationToken);
        }

        /// <summary>
        /// Wrapped in CorePagedRequest&lt;HotelDefectJobRequest&gt;, so the paging settings travel
        /// in the same payload as the filter.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectJobResponse>>> GetHotelDefectJobDetail(CorePagedRequest<HotelDefectJobRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectJobResponse>>, CorePagedRequest<HotelDefectJobRequest>>("api/v1/VesselHDMAPI/GetHotelDefectJobDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reads the HotelDefectJobDetail that SaveHotelDefectJob later posts back with a value
        /// flag.
        /// </summary>
        public Task<HotelDefectJobDetail> GetHotelDefectJobForEdit(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectJobDetail, object>("api/v1/VesselHDMAPI/GetHotelDefectJobForEdit", request, cancellationToken);
        }

        /// <summary>
        /// The object request is posted and the reply is read as one HotelDefectJobPreview.
        /// </summary>
        public Task<HotelDefectJobPreview> GetHotelDefectJobPreview(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectJobPreview, object>("api/v1/VesselHDMAPI/GetHotelDefectJobPreview", request, cancellationToken);
        }

        /// <summary>
        /// GetHotelDefectRWDForEdit, GetHotelDefectWODetail and this method all yield
        /// HotelDefectReportWorkOrder through separate routes with their own typed requests.
        /// </summary>
        public Task<HotelDefectReportWorkOrder> GetHotelDefectRWDDetailById(HotelDefectRWDDetailByIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectReportWorkOrder, HotelDefectRWDDetailByIdRequest>("api/v1/VesselHDMAPI/GetHotelDefectRWDDetailById", request, cancellationToken);
        }

        /// <summary>
        /// Returns the HotelDefectReportWorkOrder shape that ReportHotelDefectWorkOrder posts with
        /// a value flag.
        /// </summary>
        public Task<HotelDefectReportWorkOrder> GetHotelDefectRWDForEdit(GetHotelDefectRWDForEditRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectReportWorkOrder, GetHotelDefectRWDForEditRequest>("api/v1/VesselHDMAPI/GetHotelDefectRWDForEdit", request, cancellationToken);
        }

        /// <summary>
        /// Posts GetHotelDefectWODetailRequest and reads HotelDefectReportWorkOrder, like the RWD
        /// reads.
        /// </summary>
        public Task<HotelDefectReportWorkOrder> GetHotelDefectWODetail(GetHotelDefectWODetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectReportWorkOrder, GetHotelDefectWODetailRequest>("api/v1/VesselHDMAPI/GetHotelDefectWODetail", request, cancellationToken);
        }

        /// <summary>
        /// The reply type is HotelDefectWorkOrder, the payload type of AddEditHotelDefectWorkOrder.
        /// </summary>
        public Task<HotelDefectWorkOrder> GetHotelDefectWOForEdit(GetHotelDefectWOForEditRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectWorkOrder, GetHotelDefectWOForEditRequest>("api/v1/VesselHDMAPI/GetHotelDefectWOForEdit", request, cancellationToken);
        }

        /// <summary>
        /// Reads HDMWorkOrderHeaderDetail, a different type from the HotelDefectWOHeaderDetail
        /// returned by GetHMMWOHeaderDetail.
        /// </summary>
        public Task<HDMWorkOrderHeaderDetail> GetHotelDefectWOHeaderDetail(GetHotelDefectWOHeaderDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HDMWorkOrderHeaderDetail, GetHotelDefectWOHeaderDetailRequest>("api/v1/VesselHDMAPI/GetHotelDefectWOHeaderDetail", request, cancellationToken);
        }

        /// <summary>
        /// The object-typed request is posted, and each maintenance history entry comes back as a
        /// HotelDefectWOMaintenanceHistoryDetail.
        /// </summary>
        public Task<List<HotelDefectWOMaintenanceHistoryDetail>> GetHotelDefectWOHistoryLog(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectWOMaintenanceHistoryDetail>, object>("api/v1/VesselHDMAPI/GetHotelDefectWOHistoryLog", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed side-detail request and reads one HotelDefectWorkOrderDetail.
        /// </summary>
        public Task<HotelDefectWorkOrderDetail> GetHotelDefectWOSideDetail(GetHotelDefectWOSideDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HotelDefectWorkOrderDetail, GetHotelDefectWOSideDetailRequest>("api/v1/VesselHDMAPI/GetHotelDefectWOSideDetail", request, cancellationToken);
        }

        /// <summary>
        /// An object-typed request is posted and read back as HDMReportWorkOrder.
        /// </summary>
        public Task<HDMReportWorkOrder> GetHotelWOSpecification(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<HDMReportWorkOrder, object>("api/v1/VesselHDMAPI/GetHotelWOSpecification", request, cancellationToken);
        }

        /// <summary>
        /// The paged result uses PagedResponse even though the request is a plain object, so any
        /// paging values must be inside that object.
        /// </summary>
        public Task<PagedResponse<List<HotelDefectJobDescriptionResponse>>> GetJobForCopyDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HotelDefectJobDescriptionResponse>>, object>("api/v1/VesselHDMAPI/GetJobForCopyDescription", request, cancellationToken);
        }

        /// <summary>
        /// Posts a HierarchyExplorerSearchRequest and reads a list of
        /// HierarchyExplorerMappingDetail.
        /// </summary>
        public Task<List<HierarchyExplorerMappingDetail>> GetLinkedPMSComponentDetails(HierarchyExplorerSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HierarchyExplorerMappingDetail>, HierarchyExplorerSearchRequest>("api/v1/VesselHDMAPI/GetLinkedPMSComponentDetails", request, cancellationToken);
        }

        /// <summary>
        /// identifier is a string here, filled into {0} through QueryString.Value, and the result
        /// is a list of the same statistic type as GetHDMStatistics.
        /// </summary>
        public Task<List<HotelDefectWorkOrderStatistic>> GetMaintenanceHistoryStats(string identifier, CancellationToken cancellationToken)
        {
            return this.Get<List<HotelDefectWorkOrderStatistic>>("api/v1/VesselHDMAPI/GetMaintenanceHistoryStats?identifier={0}", cancellationToken, QueryString.Value(identifier));
        }

        /// <summary>
        /// The typed request is posted and the reply is read as a list of MapDefectTypeToComponent.
        /// </summary>
        public Task<List<MapDefectTypeToComponent>> GetMappedComponentDefectType(GetMappedComponentDefectTypeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MapDefectTypeToComponent>, GetMappedComponentDefectTypeRequest>("api/v1/VesselHDMAPI/GetMappedComponentDefectType", request, cancellationToken);
        }

        /// <summary>
        /// GetMappedComponentSpares and GetRWDSpareUsedDetail also return
        /// HotelDefectComponentSpares; this one and GetRWDSpareUsedDetail take the same request
        /// type.
        /// </summary>
        public Task<List<HotelDefectComponentSpares>> GetMappedComponentSpareDetail(HotelDefectComponentSparesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectComponentSpares>, HotelDefectComponentSparesRequest>("api/v1/VesselHDMAPI/GetMappedComponentSpareDetail", request, cancellationToken);
        }

        /// <summary>
        /// Same result type as GetMappedComponentSpareDetail, but the request is an untyped object.
        /// </summary>
        public Task<List<HotelDefectComponentSpares>> GetMappedComponentSpares(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectComponentSpares>, object>("api/v1/VesselHDMAPI/GetMappedComponentSpares", request, cancellationToken);
        }

        /// <summary>
        /// The reply is deserialized straight into int, so the service must return a bare number.
        /// </summary>
        public Task<int> GetNewCreatedDefectCount(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<int, object>("api/v1/VesselHDMAPI/GetNewCreatedDefectCount", request, cancellationToken);
        }

        /// <summary>
        /// Uses the same request and result types as GetMappedComponentSpareDetail, on a different
        /// route.
        /// </summary>
        public Task<List<HotelDefectComponentSpares>> GetRWDSpareUsedDetail(HotelDefectComponentSparesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HotelDefectComponentSpares>, HotelDefectComponentSparesRequest>("api/v1/VesselHDMAPI/GetRWDSpareUsedDetail", request, cancellationToken);
        }

        /// <summary>
        /// workOrderId fills {0} through QueryString.Value, and one RescheduleHMMWorkOrder is read
        /// back for editing.
        /// </summary>
        public Task<RescheduleHMMWorkOrder> GetRescheduleHMMWOForEdit(string workOrderId, CancellationToken cancellationToken)
        {
            return this.Get<RescheduleHMMWorkOrder>("api/v1/VesselHDMAPI/GetRescheduleHMMWOForEdit?workOrderId={0}", cancellationToken, QueryString.Value(workOrderId));
        }

        /// <summary>
        /// Reads entries of type HMMWorkOrderResceduleDetail, spelled as it is declared in the
        /// model.
        /// </summary>
        public Task<List<HMMWorkOrderResceduleDetail>> GetRescheduleHMMWOHistory(RescheduleHMMWOHistoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HMMWorkOrderResceduleDetail>, RescheduleHMMWOHistoryRequest>("api/v1/VesselHDMAPI/GetRescheduleHMMWOHistory", request, cancellationToken);
        }

        /// <summary>
        /// Like GetCompletedHMMWorkOrder, the selected UserMenuItem is posted as the payload.
        /// </summary>
        public Task<List<RescheduleHMMWODetailForApproval>> GetRescheduleHMMWorkOrder(UserMenuItem selectedVessel, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<RescheduleHMMWODetailForApproval>, UserMenuItem>("api/v1/VesselHDMAPI/GetRescheduleHMMWorkOrder", selectedVessel, cancellationToken);
        }

        /// <summary>
        /// The query key is workOrderHistoryId even though the method name says HrwId; keep both if
        /// the route changes.
        /// </summary>
        public Task<List<RescheduleHMMWorkOrder>> GetRescheduleHistoryByHrwId(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<List<RescheduleHMMWorkOrder>>("api/v1/VesselHDMAPI/GetRescheduleHistoryByHrwId?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// Reads RoundReportHotelWorkOrder, the payload type of ReportRoundHotelWO.
        /// </summary>
        public Task<RoundReportHotelWorkOrder> GetRoundHotelWOForReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<RoundReportHotelWorkOrder, object>("api/v1/VesselHDMAPI/GetRoundHotelWOForReport", request, cancellationToken);
        }

        /// <summary>
        /// workOrderHistoryId fills {0}; the reply is one HDMReportWorkOrder.
        /// </summary>
        public Task<HDMReportWorkOrder> GetRoundWOHistoryDetail(string workOrderHistoryId, CancellationToken cancellationToken)
        {
            return this.Get<HDMReportWorkOrder>("api/v1/VesselHDMAPI/GetRoundWOHistoryDetail?workOrderHistoryId={0}", cancellationToken, QueryString.Value(workOrderHistoryId));
        }

        /// <summary>
        /// Posts the typed request and reads one ReportedScheduledHotelWODetail.
        /// </summary>
        public Task<ReportedScheduledHotelWODetail> GetScheduledHotelWODetail(GetScheduledHotelWODetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ReportedScheduledHotelWODetail, GetScheduledHotelWODetailRequest>("api/v1/VesselHDMAPI/GetScheduledHotelWODetail", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request and reads a list of HMMWorkOrderHistoryDocument.
        /// </summary>
        public Task<List<HMMWorkOrderHistoryDocument>> GetWorkOrderDocumentsByHdwId(GetWorkOrderDocumentsByHdwIdRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<HMMWorkOrderHistoryDocument>, GetWorkOrderDocumentsByHdwIdRequest>("api/v1/VesselHDMAPI/GetWorkOrderDocumentsByHdwId", request, cancellationToken);
        }

        /// <summary>
        /// Mirrors DeleteHotelDefect: an object payload with QueryString.Value(value) formatted
        /// into {0}, read back as UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> RejectHotelDefect(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>(string.Format("api/v1/VesselHDMAPI/RejectHotelDefect?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The posted HDMReportWorkOrder is echoed in the result type,
        /// UpdateResponse&lt;HDMReportWorkOrder&gt;.
        /// </summary>
        public Task<UpdateResponse<HDMReportWorkOrder>> ReportHDMWorkOrder(HDMReportWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HDMReportWorkOrder>, HDMReportWorkOrder>(string.Format("api/v1/VesselHDMAPI/ReportHDMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Same pattern as ReportHDMWorkOrder, for the HotelDefectReportWorkOrder type.
        /// </summary>
        public Task<UpdateResponse<HotelDefectReportWorkOrder>> ReportHotelDefectWorkOrder(HotelDefectReportWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HotelDefectReportWorkOrder>, HotelDefectReportWorkOrder>(string.Format("api/v1/VesselHDMAPI/ReportHotelDefectWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The value flag is formatted into the route before posting the round work order.
        /// </summary>
        public Task<UpdateResponse<RoundReportHotelWorkOrder>> ReportRoundHotelWO(RoundReportHotelWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RoundReportHotelWorkOrder>, RoundReportHotelWorkOrder>(string.Format("api/v1/VesselHDMAPI/ReportRoundHotelWO?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Shares payload, result type and value flag with UpdateRescheduleHMMWorkOrder; only the
        /// route differs.
        /// </summary>
        public Task<UpdateResponse<RescheduleHMMWorkOrder>> RescheduleHMMWorkOrder(RescheduleHMMWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleHMMWorkOrder>, RescheduleHMMWorkOrder>(string.Format("api/v1/VesselHDMAPI/RescheduleHMMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The HDMComponentDetails payload is posted with the value flag, and the reply wraps that
        /// same type in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<HDMComponentDetails>> SaveHDMComponent(HDMComponentDetails entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HDMComponentDetails>, HDMComponentDetails>(string.Format("api/v1/VesselHDMAPI/SaveHDMComponent?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// No value flag here; the reply wraps a string in UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<string>> SaveHDMStandingWorkOrder(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselHDMAPI/SaveHDMStandingWorkOrder", request, cancellationToken);
        }

        /// <summary>
        /// Same shape as SaveHDMStandingWorkOrder: an object posted and
        /// UpdateResponse&lt;string&gt; read back.
        /// </summary>
        public Task<UpdateResponse<string>> SaveHMMVesselJobDescription(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VesselHDMAPI/SaveHMMVesselJobDescription", request, cancellationToken);
        }

        /// <summary>
        /// The request carries the spares, and the reply holds a list of mapped spares inside
        /// UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<List<HDMWorkOrderMappedSpares>>> SaveHMMWorkOrderRequiredSpares(HMMWorkOrderRequiredSpareRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<List<HDMWorkOrderMappedSpares>>, HMMWorkOrderRequiredSpareRequest>(string.Format("api/v1/VesselHDMAPI/SaveHMMWorkOrderRequiredSpares?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// The entity is typed object, but the reply is read as a typed
        /// HMMWorkOrderResponsibilityDetail inside UpdateResponse.
        /// </summary>
        public Task<UpdateResponse<HMMWorkOrderResponsibilityDetail>> SaveHMMWorkOrderResponsibility(object entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HMMWorkOrderResponsibilityDetail>, object>(string.Format("api/v1/VesselHDMAPI/SaveHMMWorkOrderResponsibility?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Posts the HotelDefectJobDetail that GetHotelDefectJobForEdit reads, with the value flag
        /// in the query.
        /// </summary>
        public Task<UpdateResponse<HotelDefectJobDetail>> SaveHotelDefectJob(HotelDefectJobDetail entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<HotelDefectJobDetail>, HotelDefectJobDetail>(string.Format("api/v1/VesselHDMAPI/SaveHotelDefectJob?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// Paged search: CorePagedRequest&lt;HDMSearchComponentsRequest&gt; in,
        /// PagedResponse&lt;List&lt;HDMComponentSearchResponse&gt;&gt; out.
        /// </summary>
        public Task<PagedResponse<List<HDMComponentSearchResponse>>> SearchHDMComponents(CorePagedRequest<HDMSearchComponentsRequest> request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<HDMComponentSearchResponse>>, CorePagedRequest<HDMSearchComponentsRequest>>("api/v1/VesselHDMAPI/SearchHDMComponents", request, cancellationToken);
        }

        /// <summary>
        /// Posts the typed request to a route with no query values and reads
        /// UpdateResponse&lt;bool&gt;.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateHMMReportedRoundWO(UpdateHMMReportedRoundWORequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, UpdateHMMReportedRoundWORequest>("api/v1/VesselHDMAPI/UpdateHMMReportedRoundWO", request, cancellationToken);
        }

        /// <summary>
        /// The status request is posted with QueryString.Value(value) formatted into {0}.
        /// </summary>
        public Task<UpdateResponse<bool>> UpdateHotelWOStatus(HotelWOStatusUpdateRequest request, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, HotelWOStatusUpdateRequest>(string.Format("api/v1/VesselHDMAPI/UpdateHotelWOStatus?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        /// <summary>
        /// Differs from RescheduleHMMWorkOrder only in its route segment.
        /// </summary>
        public Task<UpdateResponse<RescheduleHMMWorkOrder>> UpdateRescheduleHMMWorkOrder(RescheduleHMMWorkOrder entity, bool value, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<RescheduleHMMWorkOrder>, RescheduleHMMWorkOrder>(string.Format("api/v1/VesselHDMAPI/UpdateRescheduleHMMWorkOrder?value={0}", QueryString.Value(value)), entity, cancellationToken);
        }

        /// <summary>
        /// The reply is a bare bool rather than UpdateResponse, so it carries no message alongside
        /// the answer.
        /// </summary>
        public Task<bool> ValidateRescheduleHMMWorkOrder(ValidateRescheduleHMMWorkOrderRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ValidateRescheduleHMMWorkOrderRequest>("api/v1/VesselHDMAPI/ValidateRescheduleHMMWorkOrder", request, cancellationToken);
        }
    }
}
