using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Sentinel;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSSentinelAPI web API.
    /// </summary>
    public interface ISSSentinelAPI
    {
        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelAttributeLookup
        /// </summary>
        Task<List<SentinelAttributeLookupResponse>> GetSentinelAttributeLookup(SentinelAttributeLookupRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelCategoryHistoryGraphDetail
        /// </summary>
        Task<List<VesselSentinelValue>> GetSentinelCategoryHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelCategoryOverrideDetail
        /// </summary>
        Task<List<SentinelCategoryOverrideDetailResponse>> GetSentinelCategoryOverrideDetail(SentinelCategoryOverrideDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelDashboardDetail
        /// </summary>
        Task<SentinelDashboardDetailResponse> GetSentinelDashboardDetail(SentinelDashboardDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelOfficeVesselCategoryOverride
        /// </summary>
        Task<List<SentinelOfficeVesselCategoryOverrideDetailResponse>> GetSentinelOfficeVesselCategoryOverride(SentinelOfficeVesselCategoryOverrideDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselHistoryGraphDetail
        /// </summary>
        Task<List<VesselSentinelValue>> GetSentinelVesselHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelChildValueDetail
        /// </summary>
        Task<List<SentinelVesselModelChildValueDetailResponse>> GetSentinelVesselModelChildValueDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelExpertTypeFactorDetail
        /// </summary>
        Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelExpertTypeFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelFactorDetail
        /// </summary>
        Task<List<SentinelVesselModelFactorDetailResponse>> GetSentinelVesselModelFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetVesselSentinelScore
        /// </summary>
        Task<List<VesselSentinelScoreResponse>> GetVesselSentinelScore(List<string> vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSentinelAPI/GetVesselSentinelValueById
        /// </summary>
        Task<VesselSentinelValue> GetVesselSentinelValueById(string vesselId, CancellationToken cancellationToken);
    }
}
