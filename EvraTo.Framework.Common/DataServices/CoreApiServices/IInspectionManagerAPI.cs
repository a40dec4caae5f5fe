using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Inspections;
using EvraTo.Framework.Common.Model.Data.Common;
using EvraTo.Framework.Common.Model.Marine.InspectionManager;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;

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
        Task<FindingActionReopenDetailResponse> GetFindingActionReopenDetail(FindingActionReopenDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingClosureDetail
        /// </summary>
        Task<FindingClosureDetailResponse> GetFindingClosureDetail(FindingClosureDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingListForInspection
        /// </summary>
        Task<List<FindingListForInspectionResponse>> GetFindingListForInspection(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetFindingReopenDetail
        /// </summary>
        Task<FindingReopenDetailResponse> GetFindingReopenDetail(FindingReopenDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionAuditLogs
        /// </summary>
        Task<List<InspectionAuditLogResponse>> GetInspectionAuditLogs(InspectionAuditLogRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionFindingDetail
        /// </summary>
        Task<InspectionFindingDetail> GetInspectionFindingDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetInspectionOverviewCocDetail
        /// </summary>
        Task<List<InspectionOverviewCocResponse>> GetInspectionOverviewCocDetail(InspectionOverviewCocRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetLinkedInspectionFindingDetails
        /// </summary>
        Task<List<LinkedInspectionFindingsResponse>> GetLinkedInspectionFindingDetails(LinkedInspectionFindingsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/GetLinkedOrders
        /// </summary>
        Task<List<LinkedOrderRequisitionDetail>> GetLinkedOrders(LinkedModuleDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/InspectionManagerAPI/GetOutstandingFindingByVesselId
        /// </summary>
        Task<List<InspOutstandingFindingDetailResponse>> GetOutstandingFindingByVesselId(string vesselId, CancellationToken cancellationToken);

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
        Task<UpdateResponse<InspectionFindingDetail>> SaveInspectionFindingDetail(InspectionFindingDetail request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InspectionManagerAPI/SearchInspectionFindings
        /// </summary>
        Task<List<InspectionFindingSearchResponse>> SearchInspectionFindings(InspectionFindingSearchRequest request, CancellationToken cancellationToken);
    }
}
