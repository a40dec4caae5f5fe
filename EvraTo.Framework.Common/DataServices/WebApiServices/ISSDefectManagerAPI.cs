using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;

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
        Task<object> DeleteDefectWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectApproveRescheduleControlRights
        /// </summary>
        Task<List<string>> GetDefectApproveRescheduleControlRights(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectCorrectiveActionLinkedRequisitionDetails
        /// </summary>
        Task<object> GetDefectCorrectiveActionLinkedRequisitionDetails(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectDashboardDetail
        /// </summary>
        Task<object> GetDefectDashboardDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectOpenActions
        /// </summary>
        Task<object> GetDefectOpenActions(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetDefectRescheduleRules
        /// </summary>
        Task<object> GetDefectRescheduleRules(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectWorkOrderDetailsForHistoryId
        /// </summary>
        Task<List<Lookup>> GetDefectWorkOrderDetailsForHistoryId(object conditionSourceId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetDefectWorkOrderStatistics
        /// </summary>
        Task<object> GetDefectWorkOrderStatistics(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetLinkedDefectCorrectiveActionDetails
        /// </summary>
        Task<object> GetLinkedDefectCorrectiveActionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetLinkedDefectIdsForInsurance
        /// </summary>
        Task<List<string>> GetLinkedDefectIdsForInsurance(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetLinkedInspectionDefectDetails
        /// </summary>
        Task<object> GetLinkedInspectionDefectDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetMappedRequisition
        /// </summary>
        Task<object> GetMappedRequisition(string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/GetRelatedDefectList
        /// </summary>
        Task<object> GetRelatedDefectList(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDefectManagerAPI/GetReportWorkDoneLastReopenDetail
        /// </summary>
        Task<object> GetReportWorkDoneLastReopenDetail(string vesselId, string dwoId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ReopenReportedDefectWorkOrder
        /// </summary>
        Task<UpdateResponse<bool>> ReopenReportedDefectWorkOrder(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/SetRequireCOCApprovalForDefect
        /// </summary>
        Task<object> SetRequireCOCApprovalForDefect(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ValidateDefectCorrectiveAction
        /// </summary>
        Task<object> ValidateDefectCorrectiveAction(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDefectManagerAPI/ValidateRequireCOCApprovalRequest
        /// </summary>
        Task<bool> ValidateRequireCOCApprovalRequest(object request, CancellationToken cancellationToken);
    }
}
