using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<bool> AuthenticateCrewLoginPin(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/CancelWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> CancelWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/ChangePerformingAuthority
        /// </summary>
        Task<UpdateResponse<bool>> ChangePerformingAuthority(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/CompleteWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> CompleteWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/DeleteCrewAuthorityMapping
        /// </summary>
        Task<UpdateResponse<bool>> DeleteCrewAuthorityMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetAuthorityCrew
        /// </summary>
        Task<object> GetAuthorityCrew(string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetCOWControlRights
        /// </summary>
        Task<List<string>> GetCOWControlRights(string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCOWStatusTrackerPossibleActionDetail
        /// </summary>
        Task<object> GetCOWStatusTrackerPossibleActionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCertifiedCrewList
        /// </summary>
        Task<object> GetCertifiedCrewList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetCrewAuthorityMappingDetail
        /// </summary>
        Task<UpdateResponse<bool>> GetCrewAuthorityMappingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanning
        /// </summary>
        Task<object> GetLinkedWorkPlanning(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningEPermit
        /// </summary>
        Task<object> GetLinkedWorkPlanningEPermit(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningHse
        /// </summary>
        Task<object> GetLinkedWorkPlanningHse(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningJsa
        /// </summary>
        Task<object> GetLinkedWorkPlanningJsa(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetLinkedWorkPlanningMoc
        /// </summary>
        Task<object> GetLinkedWorkPlanningMoc(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMappedAuthorityCrewList
        /// </summary>
        Task<UpdateResponse<bool>> GetMappedAuthorityCrewList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMappedSafetyPrecaution
        /// </summary>
        Task<object> GetMappedSafetyPrecaution(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetMyPlannedWorkOrders
        /// </summary>
        Task<object> GetMyPlannedWorkOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlannedList
        /// </summary>
        Task<object> GetWorkPlannedList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningAuditLog
        /// </summary>
        Task<object> GetWorkPlanningAuditLog(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningChecklist
        /// </summary>
        Task<object> GetWorkPlanningChecklist(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningCrewlistAndOtherAttendees
        /// </summary>
        Task<object> GetWorkPlanningCrewlistAndOtherAttendees(object vesselId, object ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningCurrentUserDetails
        /// </summary>
        Task<object> GetWorkPlanningCurrentUserDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningDashboardDetails
        /// </summary>
        Task<object> GetWorkPlanningDashboardDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningDetail
        /// </summary>
        Task<object> GetWorkPlanningDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForCopy
        /// </summary>
        Task<object> GetWorkPlanningDetailForCopy(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningDetailForWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> GetWorkPlanningDetailForWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningHeaderDetail
        /// </summary>
        Task<object> GetWorkPlanningHeaderDetail(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningLocations
        /// </summary>
        Task<object> GetWorkPlanningLocations(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningSimultaneousJobs
        /// </summary>
        Task<object> GetWorkPlanningSimultaneousJobs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/GetWorkPlanningStatusTrackerStepDetail
        /// </summary>
        Task<object> GetWorkPlanningStatusTrackerStepDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningTaskBreakdown
        /// </summary>
        Task<object> GetWorkPlanningTaskBreakdown(string vesselId, string workPlanningId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSWorkPlanningAPI/GetWorkPlanningTrackerData
        /// </summary>
        Task<object> GetWorkPlanningTrackerData(string vesselId, string ppwId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/RejectWorkPlanningJob
        /// </summary>
        Task<bool> RejectWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/ReopenWorkPlanningJob
        /// </summary>
        Task<bool> ReopenWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveCOWAwaitingAreaAuthorityApprovalDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveCOWAwaitingAreaAuthorityApprovalDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveCrewAuthorityMapping
        /// </summary>
        Task<object> SaveCrewAuthorityMapping(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningDetail
        /// </summary>
        Task<object> SaveWorkPlanningDetail(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningMappingDetail
        /// </summary>
        Task<object> SaveWorkPlanningMappingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SaveWorkPlanningReviewDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveWorkPlanningReviewDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/SetWorkPlanningJobOnHold
        /// </summary>
        Task<UpdateResponse<bool>> SetWorkPlanningJobOnHold(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/StartWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> StartWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/StopWorkPlanningJob
        /// </summary>
        Task<UpdateResponse<bool>> StopWorkPlanningJob(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSWorkPlanningAPI/UpdateWorkPlanningStatus
        /// </summary>
        Task<bool> UpdateWorkPlanningStatus(object request, CancellationToken cancellationToken);
    }
}
