/*
 * Exposes a vessel work-planning service as typed asynchronous calls covering job state changes,
 * crew authority mapping, checklists, trackers, dashboards and links to related records. Reads
 * keyed by a vessel plus a job or work id are GET requests, with the ids passed through
 * QueryString.Value into numbered placeholders. Everything else posts a request object as the JSON
 * body. Most state changes return UpdateResponse<bool>, so callers check the wrapper. The
 * constructor fixes the configured address and the access token once, and every method reuses them
 * through WebApiService.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Seafarers;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.Data;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSWorkPlanningAPI web API at the address in appSettings["SSWorkPlanningAPI"].
    /// </summary>
    public class SSWorkPlanningAPI : WebApiService, ISSWorkPlanningAPI
    {
        /// <summary>
        /// The address comes from the SSWorkPlanningAPI appSettings entry. A missing entry reaches
        /// the base as null.
        /// </summary>
        public SSWorkPlanningAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSWorkPlanningAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> AuthenticateCrewLoginPin(AuthenticateCrewLoginPinRequest request, CancellationToken cancellationToken)
        {
            // Unlike the job actions below, this POST is read as a bare bool with no
            // UpdateResponse wrapper around it.
            return this.PostAsJSon<bool, AuthenticateCrewLoginPinRequest>("api/v1/SSWorkPlanningAPI/AuthenticateCrewLoginPin", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CancelWorkPlanningJob(object request, CancellationToken cancellationToken)
        {
            // CancelWorkPlanningJob and StartWorkPlanningJob take an untyped object, so the posted
            // shape is whatever the caller builds. The other job actions use dedicated request
            // types.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSWorkPlanningAPI/CancelWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ChangePerformingAuthority(ChangePerformingAuthorityRequest request, CancellationToken cancellationToken)
        {
            // Posts the change request unchanged and reports the outcome through
            // UpdateResponse<bool>.
            return this.PostAsJSon<UpdateResponse<bool>, ChangePerformingAuthorityRequest>("api/v1/SSWorkPlanningAPI/ChangePerformingAuthority", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> CompleteWorkPlanningJob(CompleteWorkPlanningJobRequest request, CancellationToken cancellationToken)
        {
            // Same pattern as the other state changes: a dedicated request type goes in and
            // UpdateResponse<bool> comes out.
            return this.PostAsJSon<UpdateResponse<bool>, CompleteWorkPlanningJobRequest>("api/v1/SSWorkPlanningAPI/CompleteWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DeleteCrewAuthorityMapping(DeleteCrewAuthorityRequest request, CancellationToken cancellationToken)
        {
            // Deletion is sent as a POST with a request body, not as a GET with ids in the query.
            return this.PostAsJSon<UpdateResponse<bool>, DeleteCrewAuthorityRequest>("api/v1/SSWorkPlanningAPI/DeleteCrewAuthorityMapping", request, cancellationToken);
        }

        public Task<List<AuthorityCrewResponse>> GetAuthorityCrew(string vesId, CancellationToken cancellationToken)
        {
            // vesId fills the {0} placeholder, and the reply is the crew list for that vessel as
            // the service sends it.
            return this.Get<List<AuthorityCrewResponse>>("api/v1/SSWorkPlanningAPI/GetAuthorityCrew?vesId={0}", cancellationToken, QueryString.Value(vesId));
        }

        public Task<List<string>> GetCOWControlRights(string ppwId, CancellationToken cancellationToken)
        {
            // The rights come back as raw strings, and this class does not map them to any typed
            // model.
            return this.Get<List<string>>("api/v1/SSWorkPlanningAPI/GetCOWControlRights?ppwId={0}", cancellationToken, QueryString.Value(ppwId));
        }

        public Task<List<COWStatusTrackerPossibleActionDetailResponse>> GetCOWStatusTrackerPossibleActionDetail(COWStatusTrackerPossibleActionDetailRequest request, CancellationToken cancellationToken)
        {
            // Posts the request and reads a list of possible actions. No paging wrapper is
            // involved.
            return this.PostAsJSon<List<COWStatusTrackerPossibleActionDetailResponse>, COWStatusTrackerPossibleActionDetailRequest>("api/v1/SSWorkPlanningAPI/GetCOWStatusTrackerPossibleActionDetail", request, cancellationToken);
        }

        public Task<List<CertifiedCrewListResponse>> GetCertifiedCrewList(CertifiedCrewListRequest request, CancellationToken cancellationToken)
        {
            // GetMappedAuthorityCrewList posts the same request type and returns the same response
            // type. Only the path differs, so the caller picks the list by method, not by request.
            return this.PostAsJSon<List<CertifiedCrewListResponse>, CertifiedCrewListRequest>("api/v1/SSWorkPlanningAPI/GetCertifiedCrewList", request, cancellationToken);
        }

        public Task<List<CrewAuthorityMappingDetailResponse>> GetCrewAuthorityMappingDetail(CrewAuthorityMappingDetailRequest request, CancellationToken cancellationToken)
        {
            // Posts the request body and reads the mapping details as a plain list.
            return this.PostAsJSon<List<CrewAuthorityMappingDetailResponse>, CrewAuthorityMappingDetailRequest>("api/v1/SSWorkPlanningAPI/GetCrewAuthorityMappingDetail", request, cancellationToken);
        }

        public Task<List<LinkedWorkPlanningDetailResponse>> GetLinkedWorkPlanning(LinkedWorkPlanningDetailRequest request, CancellationToken cancellationToken)
        {
            // This linked-work lookup posts a request object, while the four linked-record lookups
            // below pass two ids in the query.
            return this.PostAsJSon<List<LinkedWorkPlanningDetailResponse>, LinkedWorkPlanningDetailRequest>("api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanning", request, cancellationToken);
        }

        public Task<List<LinkedWorkPlanningEPermitResponse>> GetLinkedWorkPlanningEPermit(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            // EPermit and Jsa send workPlanningId as the second key, while Hse and Moc send ppwId.
            // Each name must stay paired with its own path.
            return this.Get<List<LinkedWorkPlanningEPermitResponse>>("api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningEPermit?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<List<LinkedWorkPlanningHseResponse>> GetLinkedWorkPlanningHse(string vesselId, string ppwId, CancellationToken cancellationToken)
        {
            // Here the second placeholder is named ppwId, not workPlanningId. With vesselId V and
            // ppwId P, {0} receives V and {1} receives P.
            return this.Get<List<LinkedWorkPlanningHseResponse>>("api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningHse?vesselId={0}&ppwId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(ppwId));
        }

        public Task<List<LinkedWorkPlanningJsaResponse>> GetLinkedWorkPlanningJsa(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<List<LinkedWorkPlanningJsaResponse>>("api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningJsa?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<List<LinkedWorkPlanningMocResponse>> GetLinkedWorkPlanningMoc(string vesselId, string ppwId, CancellationToken cancellationToken)
        {
            // Same shape as the Hse lookup: vesselId fills {0} and ppwId fills {1}.
            return this.Get<List<LinkedWorkPlanningMocResponse>>("api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningMoc?vesselId={0}&ppwId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(ppwId));
        }

        public Task<List<CertifiedCrewListResponse>> GetMappedAuthorityCrewList(CertifiedCrewListRequest request, CancellationToken cancellationToken)
        {
            // Shares its request and response types with GetCertifiedCrewList, so a path mix-up
            // would compile and return the wrong list.
            return this.PostAsJSon<List<CertifiedCrewListResponse>, CertifiedCrewListRequest>("api/v1/SSWorkPlanningAPI/GetMappedAuthorityCrewList", request, cancellationToken);
        }

        public Task<List<MappedSafetyPrecautionResponse>> GetMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MappedSafetyPrecautionResponse>, MappedSafetyPrecautionRequest>("api/v1/SSWorkPlanningAPI/GetMappedSafetyPrecaution", request, cancellationToken);
        }

        public Task<List<WorkPlannedDetailResponse>> GetMyPlannedWorkOrders(WorkPlanningRequest request, CancellationToken cancellationToken)
        {
            // GetMyPlannedWorkOrders and GetWorkPlannedList both post a WorkPlanningRequest. This
            // one returns a plain list, and the next wraps its list in a PagedResponse.
            return this.PostAsJSon<List<WorkPlannedDetailResponse>, WorkPlanningRequest>("api/v1/SSWorkPlanningAPI/GetMyPlannedWorkOrders", request, cancellationToken);
        }

        public Task<PagedResponse<List<WorkPlannedDetailResponse>>> GetWorkPlannedList(WorkPlanningRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<WorkPlannedDetailResponse>>, WorkPlanningRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlannedList", request, cancellationToken);
        }

        public Task<List<WorkPlanningAuditLogResponse>> GetWorkPlanningAuditLog(WorkPlanningAuditLogRequest request, CancellationToken cancellationToken)
        {
            // Posts the request and reads the audit entries as a plain list.
            return this.PostAsJSon<List<WorkPlanningAuditLogResponse>, WorkPlanningAuditLogRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningAuditLog", request, cancellationToken);
        }

        public Task<List<WorkPlanningChecklistResponse>> GetWorkPlanningChecklist(WorkPlanningChecklistRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkPlanningChecklistResponse>, WorkPlanningChecklistRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningChecklist", request, cancellationToken);
        }

        public Task<List<WorkPlanningCrewListResponse>> GetWorkPlanningCrewlistAndOtherAttendees(object vesselId, object ppwId, CancellationToken cancellationToken)
        {
            // Both keys are typed object, so any value can be passed. Each still goes through
            // QueryString.Value before filling {0} and {1}.
            return this.Get<List<WorkPlanningCrewListResponse>>("api/v1/SSWorkPlanningAPI/GetWorkPlanningCrewlistAndOtherAttendees?vesselId={0}&ppwId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(ppwId));
        }

        public Task<WorkPlanningCurrentUserDetail> GetWorkPlanningCurrentUserDetails(string vesselId, CancellationToken cancellationToken)
        {
            // Only the vessel id is sent, in {0}. Any notion of the current user is left to the
            // service and the token.
            return this.Get<WorkPlanningCurrentUserDetail>("api/v1/SSWorkPlanningAPI/GetWorkPlanningCurrentUserDetails?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }

        public Task<List<WorkPlanningDashboardResponse>> GetWorkPlanningDashboardDetails(WorkPlanningDashboardRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkPlanningDashboardResponse>, WorkPlanningDashboardRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningDashboardDetails", request, cancellationToken);
        }

        public Task<WorkPlanningDetailResponse> GetWorkPlanningDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            // GetWorkPlanningDetailForCopy takes the same keys and returns the same type. Only the
            // path differs, so callers choose between the two by method.
            return this.Get<WorkPlanningDetailResponse>("api/v1/SSWorkPlanningAPI/GetWorkPlanningDetail?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<WorkPlanningDetailResponse> GetWorkPlanningDetailForCopy(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<WorkPlanningDetailResponse>("api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForCopy?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<WorkPlanningDetailForWorkOrderResponse> GetWorkPlanningDetailForWorkOrder(WorkPlanningDetailForWorkOrderRequest request, CancellationToken cancellationToken)
        {
            // Unlike the other detail reads, this one posts a request object instead of putting
            // keys in the query.
            return this.PostAsJSon<WorkPlanningDetailForWorkOrderResponse, WorkPlanningDetailForWorkOrderRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForWorkOrder", request, cancellationToken);
        }

        public Task<WorkPlanningHeaderDetailResponse> GetWorkPlanningHeaderDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            return this.Get<WorkPlanningHeaderDetailResponse>("api/v1/SSWorkPlanningAPI/GetWorkPlanningHeaderDetail?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<List<WorkPlanningLocationDetail>> GetWorkPlanningLocations(CancellationToken cancellationToken)
        {
            // This is the only call in this class with neither query values nor a body. It sends
            // just the path, with the token handled by the base.
            return this.Get<List<WorkPlanningLocationDetail>>("api/v1/SSWorkPlanningAPI/GetWorkPlanningLocations", cancellationToken);
        }

        public Task<List<SimultaneousJobDetailResponse>> GetWorkPlanningSimultaneousJobs(WorkPlanningSimultaneousJobRequest request, CancellationToken cancellationToken)
        {
            // Posts the request and reads the simultaneous jobs as a plain list.
            return this.PostAsJSon<List<SimultaneousJobDetailResponse>, WorkPlanningSimultaneousJobRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningSimultaneousJobs", request, cancellationToken);
        }

        public Task<List<WorkPlanningStatusTrackerStepDetailResponse>> GetWorkPlanningStatusTrackerStepDetail(WorkPlanningStatusTrackerStepDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<WorkPlanningStatusTrackerStepDetailResponse>, WorkPlanningStatusTrackerStepDetailRequest>("api/v1/SSWorkPlanningAPI/GetWorkPlanningStatusTrackerStepDetail", request, cancellationToken);
        }

        public Task<List<WorkPlanningTaskBreakdownResponse>> GetWorkPlanningTaskBreakdown(string vesselId, string workPlanningId, CancellationToken cancellationToken)
        {
            // The header detail, task breakdown and detail reads key on workPlanningId, whereas
            // the tracker read below keys on ppwId.
            return this.Get<List<WorkPlanningTaskBreakdownResponse>>("api/v1/SSWorkPlanningAPI/GetWorkPlanningTaskBreakdown?vesselId={0}&workPlanningId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(workPlanningId));
        }

        public Task<WorkPlanningTrackerDetailResponse> GetWorkPlanningTrackerData(string vesselId, string ppwId, CancellationToken cancellationToken)
        {
            // vesselId fills {0} and ppwId fills {1}. The reply is a single tracker object, not a
            // list.
            return this.Get<WorkPlanningTrackerDetailResponse>("api/v1/SSWorkPlanningAPI/GetWorkPlanningTrackerData?vesselId={0}&ppwId={1}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(ppwId));
        }

        public Task<UpdateResponse<bool>> RejectWorkPlanningJob(RejectWorkPlanningJobRequest request, CancellationToken cancellationToken)
        {
            // Rejecting, reopening, holding and stopping a job each post a dedicated request type
            // and return UpdateResponse<bool>.
            return this.PostAsJSon<UpdateResponse<bool>, RejectWorkPlanningJobRequest>("api/v1/SSWorkPlanningAPI/RejectWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> ReopenWorkPlanningJob(ReopenWorkPlanningJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ReopenWorkPlanningJobRequest>("api/v1/SSWorkPlanningAPI/ReopenWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveCOWAwaitingAreaAuthorityApprovalDetail(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken)
        {
            // Posts the approval detail and reads the outcome from UpdateResponse<bool>.
            return this.PostAsJSon<UpdateResponse<bool>, COWAwaitingAreaAuthorityApprovalRequest>("api/v1/SSWorkPlanningAPI/SaveCOWAwaitingAreaAuthorityApprovalDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<SaveCrewAuthorityRequest>> SaveCrewAuthorityMapping(SaveCrewAuthorityRequest request, CancellationToken cancellationToken)
        {
            // The reply wraps the same type that was posted, so the caller gets a
            // SaveCrewAuthorityRequest back inside UpdateResponse rather than a flag.
            return this.PostAsJSon<UpdateResponse<SaveCrewAuthorityRequest>, SaveCrewAuthorityRequest>("api/v1/SSWorkPlanningAPI/SaveCrewAuthorityMapping", request, cancellationToken);
        }

        public Task<UpdateResponse<WorkPlanningDetailResponse>> SaveWorkPlanningDetail(WorkPlanningDetailResponse entity, CancellationToken cancellationToken)
        {
            // The body is the same detail type that GetWorkPlanningDetail returns, so a fetched
            // detail can be edited and posted back. The saved detail returns inside
            // UpdateResponse.
            return this.PostAsJSon<UpdateResponse<WorkPlanningDetailResponse>, WorkPlanningDetailResponse>("api/v1/SSWorkPlanningAPI/SaveWorkPlanningDetail", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveWorkPlanningMappingDetail(WorkPlanningMappingDetailRequest request, CancellationToken cancellationToken)
        {
            // Posts the mapping detail and returns only the UpdateResponse<bool> outcome.
            return this.PostAsJSon<UpdateResponse<bool>, WorkPlanningMappingDetailRequest>("api/v1/SSWorkPlanningAPI/SaveWorkPlanningMappingDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveWorkPlanningReviewDetail(SaveWorkPlanningReviewDetailRequest request, CancellationToken cancellationToken)
        {
            // Posts the review detail and returns only the UpdateResponse<bool> outcome.
            return this.PostAsJSon<UpdateResponse<bool>, SaveWorkPlanningReviewDetailRequest>("api/v1/SSWorkPlanningAPI/SaveWorkPlanningReviewDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SetWorkPlanningJobOnHold(WorkPlanningJobOnHoldRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, WorkPlanningJobOnHoldRequest>("api/v1/SSWorkPlanningAPI/SetWorkPlanningJobOnHold", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> StartWorkPlanningJob(object request, CancellationToken cancellationToken)
        {
            // As with CancelWorkPlanningJob, the body is an untyped object whose members the
            // caller decides.
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSWorkPlanningAPI/StartWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> StopWorkPlanningJob(StopWorkPlanningJobRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, StopWorkPlanningJobRequest>("api/v1/SSWorkPlanningAPI/StopWorkPlanningJob", request, cancellationToken);
        }

        public Task<UpdateResponse<UpdateWorkPlanningStatusRequest>> UpdateWorkPlanningStatus(UpdateWorkPlanningStatusRequest request, CancellationToken cancellationToken)
        {
            // Like SaveCrewAuthorityMapping, the request type is echoed back inside UpdateResponse
            // rather than reduced to a bool.
            return this.PostAsJSon<UpdateResponse<UpdateWorkPlanningStatusRequest>, UpdateWorkPlanningStatusRequest>("api/v1/SSWorkPlanningAPI/UpdateWorkPlanningStatus", request, cancellationToken);
        }
    }
}
