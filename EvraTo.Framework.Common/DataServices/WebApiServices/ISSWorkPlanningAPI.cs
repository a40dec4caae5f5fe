using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Seafarers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.Data;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSWorkPlanningAPI web API.
    /// </summary>
    public interface ISSWorkPlanningAPI
    {
        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/AuthenticateCrewLoginPin
        /// </summary>
        Task<bool> AuthenticateCrewLoginPin(AuthenticateCrewLoginPinRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/CancelWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> CancelWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/ChangePerformingAuthority
        /// </summary>
        Task<UpdateResponse<bool>> ChangePerformingAuthority(ChangePerformingAuthorityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/CompleteWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> CompleteWorkPlanningJob(CompleteWorkPlanningJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/DeleteCrewAuthorityMapping
        /// </summary>
        Task<UpdateResponse<bool>> DeleteCrewAuthorityMapping(DeleteCrewAuthorityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetAuthorityCrew
        /// </summary>
        Task<List<AuthorityCrewResponse>> GetAuthorityCrew(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetCOWControlRights
        /// </summary>
        Task<List<string>> GetCOWControlRights(string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCOWStatusTrackerPossibleActionDetail
        /// </summary>
        Task<List<COWStatusTrackerPossibleActionDetailResponse>> GetCOWStatusTrackerPossibleActionDetail(COWStatusTrackerPossibleActionDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCertifiedCrewList
        /// </summary>
        Task<List<CertifiedCrewListResponse>> GetCertifiedCrewList(CertifiedCrewListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCrewAuthorityMappingDetail
        /// </summary>
        Task<List<CrewAuthorityMappingDetailResponse>> GetCrewAuthorityMappingDetail(CrewAuthorityMappingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanning
        /// </summary>
        Task<List<LinkedWorkPlanningDetailResponse>> GetLinkedWorkPlanning(LinkedWorkPlanningDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningEPermit
        /// </summary>
        Task<List<LinkedWorkPlanningEPermitResponse>> GetLinkedWorkPlanningEPermit(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningHse
        /// </summary>
        Task<List<LinkedWorkPlanningHseResponse>> GetLinkedWorkPlanningHse(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningJsa
        /// </summary>
        Task<List<LinkedWorkPlanningJsaResponse>> GetLinkedWorkPlanningJsa(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningMoc
        /// </summary>
        Task<List<LinkedWorkPlanningMocResponse>> GetLinkedWorkPlanningMoc(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMappedAuthorityCrewList
        /// </summary>
        Task<List<CertifiedCrewListResponse>> GetMappedAuthorityCrewList(CertifiedCrewListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMappedSafetyPrecaution
        /// </summary>
        Task<List<MappedSafetyPrecautionResponse>> GetMappedSafetyPrecaution(MappedSafetyPrecautionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMyPlannedWorkOrders
        /// </summary>
        Task<List<WorkPlannedDetailResponse>> GetMyPlannedWorkOrders(WorkPlanningRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlannedList
        /// </summary>
        Task<PagedResponse<List<WorkPlannedDetailResponse>>> GetWorkPlannedList(WorkPlanningRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningAuditLog
        /// </summary>
        Task<List<WorkPlanningAuditLogResponse>> GetWorkPlanningAuditLog(WorkPlanningAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningChecklist
        /// </summary>
        Task<List<WorkPlanningChecklistResponse>> GetWorkPlanningChecklist(WorkPlanningChecklistRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningCrewlistAndOtherAttendees
        /// </summary>
        Task<List<WorkPlanningCrewListResponse>> GetWorkPlanningCrewlistAndOtherAttendees(object vesselId, object ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningCurrentUserDetails
        /// </summary>
        Task<WorkPlanningCurrentUserDetail> GetWorkPlanningCurrentUserDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningDashboardDetails
        /// </summary>
        Task<List<WorkPlanningDashboardResponse>> GetWorkPlanningDashboardDetails(WorkPlanningDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningDetail
        /// </summary>
        Task<WorkPlanningDetailResponse> GetWorkPlanningDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForCopy
        /// </summary>
        Task<WorkPlanningDetailResponse> GetWorkPlanningDetailForCopy(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForWorkOrder
        /// </summary>
        Task<WorkPlanningDetailForWorkOrderResponse> GetWorkPlanningDetailForWorkOrder(WorkPlanningDetailForWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningHeaderDetail
        /// </summary>
        Task<WorkPlanningHeaderDetailResponse> GetWorkPlanningHeaderDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningLocations
        /// </summary>
        Task<List<WorkPlanningLocationDetail>> GetWorkPlanningLocations(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningSimultaneousJobs
        /// </summary>
        Task<List<SimultaneousJobDetailResponse>> GetWorkPlanningSimultaneousJobs(WorkPlanningSimultaneousJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningStatusTrackerStepDetail
        /// </summary>
        Task<List<WorkPlanningStatusTrackerStepDetailResponse>> GetWorkPlanningStatusTrackerStepDetail(WorkPlanningStatusTrackerStepDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningTaskBreakdown
        /// </summary>
        Task<List<WorkPlanningTaskBreakdownResponse>> GetWorkPlanningTaskBreakdown(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningTrackerData
        /// </summary>
        Task<WorkPlanningTrackerDetailResponse> GetWorkPlanningTrackerData(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/RejectWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> RejectWorkPlanningJob(RejectWorkPlanningJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/ReopenWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> ReopenWorkPlanningJob(ReopenWorkPlanningJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveCOWAwaitingAreaAuthorityApprovalDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWAwaitingAreaAuthorityApprovalDetail(COWAwaitingAreaAuthorityApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveCrewAuthorityMapping
        /// </summary>
        Task<UpdateResponse<SaveCrewAuthorityRequest>> SaveCrewAuthorityMapping(SaveCrewAuthorityRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningDetail
        /// </summary>
        Task<UpdateResponse<WorkPlanningDetailResponse>> SaveWorkPlanningDetail(WorkPlanningDetailResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningMappingDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveWorkPlanningMappingDetail(WorkPlanningMappingDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningReviewDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveWorkPlanningReviewDetail(SaveWorkPlanningReviewDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SetWorkPlanningJobOnHold
        /// </summary>
        Task<UpdateResponse<bool>> SetWorkPlanningJobOnHold(WorkPlanningJobOnHoldRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/StartWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> StartWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/StopWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> StopWorkPlanningJob(StopWorkPlanningJobRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/UpdateWorkPlanningStatus
        /// </summary>
        Task<UpdateResponse<UpdateWorkPlanningStatusRequest>> UpdateWorkPlanningStatus(UpdateWorkPlanningStatusRequest request, CancellationToken cancellationToken);
    }
}
