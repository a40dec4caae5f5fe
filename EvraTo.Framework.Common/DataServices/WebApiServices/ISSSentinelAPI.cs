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
        Task<object> GetSentinelAttributeLookup(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelCategoryHistoryGraphDetail
        /// </summary>
        Task<object> GetSentinelCategoryHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelCategoryOverrideDetail
        /// </summary>
        Task<List<SentinelCategoryOverrideDetailResponse>> GetSentinelCategoryOverrideDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelDashboardDetail
        /// </summary>
        Task<object> GetSentinelDashboardDetail(SentinelDashboardDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelOfficeVesselCategoryOverride
        /// </summary>
        Task<object> GetSentinelOfficeVesselCategoryOverride(SentinelOfficeVesselCategoryOverrideDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselHistoryGraphDetail
        /// </summary>
        Task<object> GetSentinelVesselHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelChildValueDetail
        /// </summary>
        Task<object> GetSentinelVesselModelChildValueDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelExpertTypeFactorDetail
        /// </summary>
        Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelExpertTypeFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetSentinelVesselModelFactorDetail
        /// </summary>
        Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSSentinelAPI/GetVesselSentinelScore
        /// </summary>
        Task<List<VesselSentinelScoreResponse>> GetVesselSentinelScore(List<string> vesselIds, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSSentinelAPI/GetVesselSentinelValueById
        /// </summary>
        Task<object> GetVesselSentinelValueById(string vesselId, CancellationToken cancellationToken);
    }
}
