using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Contracts.Custom.Drydock;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSDefectManagerAPI web API.
    /// </summary>
    public interface ISSDefectManagerAPI
    {
        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/DeleteDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<DeleteDefectWorkOrderRequest>> DeleteDefectWorkOrder(List<DeleteDefectWorkOrderRequest> request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectApproveRescheduleControlRights
        /// </summary>
        Task<List<string>> GetDefectApproveRescheduleControlRights(DefectWorkflowRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectCorrectiveActionLinkedRequisitionDetails
        /// </summary>
        Task<List<DefectRequisition>> GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectDashboardDetail
        /// </summary>
        Task<DefectDashboardDetailResponse> GetDefectDashboardDetail(DefectDashboardRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectOpenActions
        /// </summary>
        Task<PagedResponse<List<DefectOpenActionsResponse>>> GetDefectOpenActions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectOpenOrders
        /// </summary>
        Task<List<DefectOpenOrdersResponse>> GetDefectOpenOrders(DefectOpenActionsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectRescheduleRules
        /// </summary>
        Task<List<DefectRescheduleRulesResponse>> GetDefectRescheduleRules(DefectRescheduleRulesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectWorkOrderDetailsForHistoryId
        /// </summary>
        Task<string> GetDefectWorkOrderDetailsForHistoryId(object conditionSourceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectWorkOrderStatistics
        /// </summary>
        Task<List<DefectWorkOrderStatistic>> GetDefectWorkOrderStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetLinkedDefectCorrectiveActionDetails
        /// </summary>
        Task<List<LinkedDefectCorrectiveActionResponse>> GetLinkedDefectCorrectiveActionDetails(LinkedDefectCorrectiveActionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetLinkedDefectIdsForInsurance
        /// </summary>
        Task<List<string>> GetLinkedDefectIdsForInsurance(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetLinkedInspectionDefectDetails
        /// </summary>
        Task<List<LinkedDefectFindingsResponse>> GetLinkedInspectionDefectDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetMappedRequisition
        /// </summary>
        Task<List<DefectRequisition>> GetMappedRequisition(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetRelatedDefectList
        /// </summary>
        Task<PagedResponse<List<RelatedDefectListResponse>>> GetRelatedDefectList(RelatedDefectListRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetReportWorkDoneLastReopenDetail
        /// </summary>
        Task<ReportWorkDoneReopenDetail> GetReportWorkDoneLastReopenDetail(string vesselId, string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ReopenReportedDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> ReopenReportedDefectWorkOrder(ReopenReportedDefectWorkOrderRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/SetRequireCOCApprovalForDefect
        /// </summary>
        Task<UpdateResponse<RequireCOCApprovalRequest>> SetRequireCOCApprovalForDefect(RequireCOCApprovalRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ValidateDefectCorrectiveAction
        /// </summary>
        Task<ValidateDefectCorrectiveActionResponse> ValidateDefectCorrectiveAction(ValidateDefectCorrectiveActionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ValidateRequireCOCApprovalRequest
        /// </summary>
        Task<bool> ValidateRequireCOCApprovalRequest(object request, CancellationToken cancellationToken);
    }
}
