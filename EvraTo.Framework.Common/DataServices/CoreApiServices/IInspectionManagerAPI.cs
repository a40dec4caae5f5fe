using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the InspectionManagerAPI web API.
    /// </summary>
    public interface IInspectionManagerAPI
    {
        /// <summary>
        /// POST api/v1/InspectionManagerAPI/DeleteInspectionFindingDetail
        /// </summary>
        Task<UpdateResponse<bool>> DeleteInspectionFindingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingActionReopenDetail
        /// </summary>
        Task<object> GetFindingActionReopenDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingClosureDetail
        /// </summary>
        Task<object> GetFindingClosureDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingListForInspection
        /// </summary>
        Task<object> GetFindingListForInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingReopenDetail
        /// </summary>
        Task<object> GetFindingReopenDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionAuditLogs
        /// </summary>
        Task<object> GetInspectionAuditLogs(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionFindingDetail
        /// </summary>
        Task<object> GetInspectionFindingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionOverviewCocDetail
        /// </summary>
        Task<object> GetInspectionOverviewCocDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetLinkedInspectionFindingDetails
        /// </summary>
        Task<object> GetLinkedInspectionFindingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetLinkedOrders
        /// </summary>
        Task<object> GetLinkedOrders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/InspectionManagerAPI/GetOutstandingFindingByVesselId
        /// </summary>
        Task<object> GetOutstandingFindingByVesselId(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/ReopenInspectionFinding
        /// </summary>
        Task<UpdateResponse<bool>> ReopenInspectionFinding(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/SaveInspectionCloseFinding
        /// </summary>
        Task<object> SaveInspectionCloseFinding(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/SaveInspectionDetentionDetail
        /// </summary>
        Task<UpdateResponse<bool>> SaveInspectionDetentionDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/SaveInspectionFindingDetail
        /// </summary>
        Task<object> SaveInspectionFindingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/SearchInspectionFindings
        /// </summary>
        Task<object> SearchInspectionFindings(object request, CancellationToken cancellationToken);
    }
}
