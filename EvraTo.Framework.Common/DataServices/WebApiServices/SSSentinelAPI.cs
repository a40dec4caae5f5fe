/*
 * Typed client for the sentinel service whose address is read from the SSSentinelAPI key of
 * appSettings. The constructor hands that address, the caller's token and the logger to
 * WebApiService. Every method returns, without awaiting, the task of one inherited call to an
 * endpoint under api/v1/SSSentinelAPI. All but one method post a request object as the body;
 * GetVesselSentinelValueById alone uses Get and puts its vessel id in the query string. Several
 * endpoints share request and reply types, so the endpoint path, not the type, decides which
 * server operation runs.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Sentinel;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSSentinelAPI web API at the address in appSettings["SSSentinelAPI"].
    /// </summary>
    public class SSSentinelAPI : WebApiService, ISSSentinelAPI
    {
        /// <summary>
        /// When the SSSentinelAPI key is missing, the AppSettings indexer returns null and that
        /// value goes to the base unchanged. requiresToken is always true, with the caller's token
        /// passed along.
        /// </summary>
        public SSSentinelAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSSentinelAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<SentinelAttributeLookupResponse>> GetSentinelAttributeLookup(SentinelAttributeLookupRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelAttributeLookupResponse>, SentinelAttributeLookupRequest>("api/v1/SSSentinelAPI/GetSentinelAttributeLookup", request, cancellationToken);
        }

        /// <summary>
        /// Takes the same request type and gives the same List&lt;VesselSentinelValue&gt; as
        /// GetSentinelVesselHistoryGraphDetail. Only the category-history path tells the two calls
        /// apart.
        /// </summary>
        public Task<List<VesselSentinelValue>> GetSentinelCategoryHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSentinelValue>, SentinelVesselHistoryGraphDetailRequest>("api/v1/SSSentinelAPI/GetSentinelCategoryHistoryGraphDetail", request, cancellationToken);
        }

        public Task<List<SentinelCategoryOverrideDetailResponse>> GetSentinelCategoryOverrideDetail(SentinelCategoryOverrideDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelCategoryOverrideDetailResponse>, SentinelCategoryOverrideDetailRequest>("api/v1/SSSentinelAPI/GetSentinelCategoryOverrideDetail", request, cancellationToken);
        }

        public Task<SentinelDashboardDetailResponse> GetSentinelDashboardDetail(SentinelDashboardDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SentinelDashboardDetailResponse, SentinelDashboardDetailRequest>("api/v1/SSSentinelAPI/GetSentinelDashboardDetail", request, cancellationToken);
        }

        public Task<List<SentinelOfficeVesselCategoryOverrideDetailResponse>> GetSentinelOfficeVesselCategoryOverride(SentinelOfficeVesselCategoryOverrideDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelOfficeVesselCategoryOverrideDetailResponse>, SentinelOfficeVesselCategoryOverrideDetailRequest>("api/v1/SSSentinelAPI/GetSentinelOfficeVesselCategoryOverride", request, cancellationToken);
        }

        public Task<List<VesselSentinelValue>> GetSentinelVesselHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSentinelValue>, SentinelVesselHistoryGraphDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselHistoryGraphDetail", request, cancellationToken);
        }

        public Task<List<SentinelVesselModelChildValueDetailResponse>> GetSentinelVesselModelChildValueDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelVesselModelChildValueDetailResponse>, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelChildValueDetail", request, cancellationToken);
        }

        /// <summary>
        /// Reuses SentinelVesselModelChildValueDetailRequest from
        /// GetSentinelVesselModelChildValueDetail. One request object can therefore be sent to all
        /// three vessel-model endpoints, and each reads its own reply type.
        /// </summary>
        public Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelExpertTypeFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelVesselModelExpertTypeFactorDetailResponse>, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelExpertTypeFactorDetail", request, cancellationToken);
        }

        public Task<List<SentinelVesselModelFactorDetailResponse>> GetSentinelVesselModelFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelVesselModelFactorDetailResponse>, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelFactorDetail", request, cancellationToken);
        }

        /// <summary>
        /// The list of vessel ids is the whole request body, so the ids go out as one collection in
        /// a single call, not one call per vessel. There is no check here, so an empty list is
        /// still posted.
        /// </summary>
        public Task<List<VesselSentinelScoreResponse>> GetVesselSentinelScore(List<string> vesselIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSentinelScoreResponse>, List<string>>("api/v1/SSSentinelAPI/GetVesselSentinelScore", vesselIds, cancellationToken);
        }

        /// <summary>
        /// The single vessel id fills {0} through QueryString.Value, and the reply is one
        /// VesselSentinelValue, not a list.
        /// </summary>
        public Task<VesselSentinelValue> GetVesselSentinelValueById(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<VesselSentinelValue>("api/v1/SSSentinelAPI/GetVesselSentinelValueById?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }
    }
}
