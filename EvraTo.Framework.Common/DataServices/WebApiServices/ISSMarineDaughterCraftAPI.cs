using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> GetAllDaughterCraftList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDefectDashboardDetails
        /// </summary>
        Task<object> GetDaughterCraftDefectDashboardDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftDetails
        /// </summary>
        Task<object> GetDaughterCraftDetails(string vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewActionDetails
        /// </summary>
        Task<object> GetDaughterCraftHazoccOverviewActionDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftHazoccOverviewReportsDetails
        /// </summary>
        Task<object> GetDaughterCraftHazoccOverviewReportsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftInspectionFindingDetails
        /// </summary>
        Task<object> GetDaughterCraftInspectionFindingDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftMovementDetails
        /// </summary>
        Task<object> GetDaughterCraftMovementDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftSummaryDetails
        /// </summary>
        Task<object> GetDaughterCraftSummaryDetails(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftTreeForVessel
        /// </summary>
        Task<object> GetDaughterCraftTreeForVessel(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetDaughterCraftWorkBasketDetails
        /// </summary>
        Task<object> GetDaughterCraftWorkBasketDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetUnassignedVesselsList
        /// </summary>
        Task<object> GetUnassignedVesselsList(CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/GetVesselHeaderCraftDetails
        /// </summary>
        Task<object> GetVesselHeaderCraftDetails(object vesselId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDaughterCraftAPI/GetVesselLookupForCraft
        /// </summary>
        Task<object> GetVesselLookupForCraft(object lookupRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/MapUnassignedCraft
        /// </summary>
        Task<UpdateResponse<bool>> MapUnassignedCraft(object value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSMarineDaughterCraftAPI/UpdateMovementDetails
        /// </summary>
        Task<UpdateResponse<string>> UpdateMovementDetails(object value, CancellationToken cancellationToken);
    }
}
