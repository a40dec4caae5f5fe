using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.CrewSS;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewHOBAPI web API.
    /// </summary>
    public interface ICrewHOBService
    {
        /// <summary>
        /// POST api/v1/CrewHOBAPI/DeleteHobGroupVesselDetails
        /// </summary>
        Task<bool> DeleteHobGroupVesselDetails(DeleteHobGroupVesselRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetAllHobGroupReportsDetails
        /// </summary>
        Task<PagedResponse<List<HobGroupReportsDetailsResponse>>> GetAllHobGroupReportsDetails(HobGroupReportsDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetAllHobReportsVesselDetails
        /// </summary>
        Task<PagedResponse<List<HobReportsVesselDetailsResponse>>> GetAllHobReportsVesselDetails(HobReportsVesselDetailsRequest req, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetCrewDataDetails
        /// </summary>
        Task<CrewHobCrewReportResponse> GetCrewDataDetails(CrewHobCrewReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHOBGroupVesselsLookup
        /// </summary>
        Task<PagedResponse<List<HOBGroupVesselSearchResponse>>> GetHOBGroupVesselsLookup(HOBGroupVesselSearchRequest vesselFilter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHOBGroupsTreeLevel
        /// </summary>
        Task<HOBGroupUserMenuItem> GetHOBGroupsTreeLevel(HOBGroupUserMenuItem entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/GetHOBReportStatusList
        /// </summary>
        Task<List<HOBReportStatus>> GetHOBReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHOBVesselReportsDetail
        /// </summary>
        Task<PagedResponse<List<HOBVesselReportDetailResponse>>> GetHOBVesselReportsDetail(HOBVesselReportDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/GetHobCrewReportStatusList
        /// </summary>
        Task<List<HobCrewReportStatusResponse>> GetHobCrewReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHobReportCountByHOBId
        /// </summary>
        Task<int> GetHobReportCountByHOBId(HOBReportCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetVesselCrewForHobReportData
        /// </summary>
        Task<List<VesselCrewSummaryResponse>> GetVesselCrewForHobReportData(VesselCrewSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetVesselIdsForOverlapHobReport
        /// </summary>
        Task<OverlapHobReportVesselDetailsResponse> GetVesselIdsForOverlapHobReport(ValidateHOBGroupReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/RefreshUnconfirmedCrewDetails
        /// </summary>
        Task<bool> RefreshUnconfirmedCrewDetails(VesselCrewSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/ResetHobReportCrewDetails
        /// </summary>
        Task<bool> ResetHobReportCrewDetails(VesselCrewSummaryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/SaveHobCrewReportDetails
        /// </summary>
        Task<List<SaveHobCrewReportDetails>> SaveHobCrewReportDetails(List<SaveHobCrewReportDetails> saveDataRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/SaveHobReportVesselCrewDetails
        /// </summary>
        Task<bool> SaveHobReportVesselCrewDetails(SaveHobReportCrewDetailsRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/ValidateOverlappedHOBGroupReport
        /// </summary>
        Task<bool> ValidateOverlappedHOBGroupReport(ValidateHOBGroupReportRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/ValidateVesselManagementDetailsForInvoicing
        /// </summary>
        Task<string> ValidateVesselManagementDetailsForInvoicing(string welnerenId, CancellationToken cancellationToken);
    }
}
