using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.HazOcc;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineDaughterCraftAPI web API.
    /// </summary>
    public interface ISSMarineDaughterCraftAPI
    {
        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetAllDaughterCraftList
        /// </summary>
        Task<List<DaughterCraftDetailsResponse>> GetAllDaughterCraftList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDefectDashboardDetails
        /// </summary>
        Task<List<DaughterCraftDefectDashboardDetailsResponse>> GetDaughterCraftDefectDashboardDetails(DaughterCraftDefectDashboardDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDetails
        /// </summary>
        Task<DaughterCraftDetailsResponse> GetDaughterCraftDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewActionDetails
        /// </summary>
        Task<List<DaughterCraftHazoccActionsDetailsResponse>> GetDaughterCraftHazoccOverviewActionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewReportsDetails
        /// </summary>
        Task<List<DaughterCraftHazoccReportDetailsResponse>> GetDaughterCraftHazoccOverviewReportsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftInspectionFindingDetails
        /// </summary>
        Task<List<DaughterCraftInspectionFindingDetailsResponse>> GetDaughterCraftInspectionFindingDetails(DaughterCraftInspectionFindingDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftMovementDetails
        /// </summary>
        Task<PagedResponse<List<DaughterCraftMovementDetailsResponse>>> GetDaughterCraftMovementDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftSummaryDetails
        /// </summary>
        Task<List<DaughterCraftSummaryResponse>> GetDaughterCraftSummaryDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftTreeForVessel
        /// </summary>
        Task<DaughterCraftTreeResponse> GetDaughterCraftTreeForVessel(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftWorkBasketDetails
        /// </summary>
        Task<List<DaughterCraftWorkBasketDetailsResponse>> GetDaughterCraftWorkBasketDetails(DaughterCraftWorkBasketDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetUnassignedVesselsList
        /// </summary>
        Task<List<UnassignedVesselsResponse>> GetUnassignedVesselsList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetVesselHeaderCraftDetails
        /// </summary>
        Task<VesselHeaderCraftDetailsResponse> GetVesselHeaderCraftDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetVesselLookupForCraft
        /// </summary>
        Task<PagedResponse<List<VesselLookupForCraftResponse>>> GetVesselLookupForCraft(VesselLookupForCraftRequest lookupRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/MapUnassignedCraft
        /// </summary>
        Task<UpdateResponse<bool>> MapUnassignedCraft(object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/UpdateMovementDetails
        /// </summary>
        Task<UpdateResponse<string>> UpdateMovementDetails(object value, CancellationToken cancellationToken);
    }
}
