using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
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
        Task<List<HobReportsVesselDetailsResponse>> DeleteHobGroupVesselDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetAllHobGroupReportsDetails
        /// </summary>
        Task<object> GetAllHobGroupReportsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetAllHobReportsVesselDetails
        /// </summary>
        Task<Task<PagedResponse<List<HobReportsVesselDetailsResponse>>>> GetAllHobReportsVesselDetails(HobReportsVesselDetailsRequest req, CancellationToken cancellationToken);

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
        Task<FundRequestAccountTreeView> GetHOBGroupsTreeLevel(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/GetHOBReportStatusList
        /// </summary>
        Task<string> GetHOBReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHOBVesselReportsDetail
        /// </summary>
        Task<object> GetHOBVesselReportsDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/GetHobCrewReportStatusList
        /// </summary>
        Task<List<HobCrewReportStatusResponse>> GetHobCrewReportStatusList(CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetHobReportCountByHOBId
        /// </summary>
        Task<int> GetHobReportCountByHOBId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetVesselCrewForHobReportData
        /// </summary>
        Task<bool> GetVesselCrewForHobReportData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/GetVesselIdsForOverlapHobReport
        /// </summary>
        Task<UpdateResponse<HobReportDetails>> GetVesselIdsForOverlapHobReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/RefreshUnconfirmedCrewDetails
        /// </summary>
        Task<bool> RefreshUnconfirmedCrewDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/ResetHobReportCrewDetails
        /// </summary>
        Task<bool> ResetHobReportCrewDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/SaveHobCrewReportDetails
        /// </summary>
        Task<List<SaveHobCrewReportDetails>> SaveHobCrewReportDetails(List<SaveHobCrewReportDetails> saveDataRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/SaveHobReportVesselCrewDetails
        /// </summary>
        Task<bool> SaveHobReportVesselCrewDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/CrewHOBAPI/ValidateOverlappedHOBGroupReport
        /// </summary>
        Task<bool> ValidateOverlappedHOBGroupReport(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/CrewHOBAPI/ValidateVesselManagementDetailsForInvoicing
        /// </summary>
        Task<string> ValidateVesselManagementDetailsForInvoicing(string welnerenId, CancellationToken cancellationToken);
    }
}
