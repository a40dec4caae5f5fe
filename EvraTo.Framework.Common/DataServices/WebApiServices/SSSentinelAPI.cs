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
        public SSSentinelAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSSentinelAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetSentinelAttributeLookup(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSSentinelAPI/GetSentinelAttributeLookup", request, cancellationToken);
        }

        public Task<object> GetSentinelCategoryHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SentinelVesselHistoryGraphDetailRequest>("api/v1/SSSentinelAPI/GetSentinelCategoryHistoryGraphDetail", request, cancellationToken);
        }

        public Task<List<SentinelCategoryOverrideDetailResponse>> GetSentinelCategoryOverrideDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelCategoryOverrideDetailResponse>, object>("api/v1/SSSentinelAPI/GetSentinelCategoryOverrideDetail", request, cancellationToken);
        }

        public Task<object> GetSentinelDashboardDetail(SentinelDashboardDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SentinelDashboardDetailRequest>("api/v1/SSSentinelAPI/GetSentinelDashboardDetail", request, cancellationToken);
        }

        public Task<object> GetSentinelOfficeVesselCategoryOverride(SentinelOfficeVesselCategoryOverrideDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SentinelOfficeVesselCategoryOverrideDetailRequest>("api/v1/SSSentinelAPI/GetSentinelOfficeVesselCategoryOverride", request, cancellationToken);
        }

        public Task<object> GetSentinelVesselHistoryGraphDetail(SentinelVesselHistoryGraphDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SentinelVesselHistoryGraphDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselHistoryGraphDetail", request, cancellationToken);
        }

        public Task<object> GetSentinelVesselModelChildValueDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelChildValueDetail", request, cancellationToken);
        }

        public Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelExpertTypeFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelVesselModelExpertTypeFactorDetailResponse>, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelExpertTypeFactorDetail", request, cancellationToken);
        }

        public Task<List<SentinelVesselModelExpertTypeFactorDetailResponse>> GetSentinelVesselModelFactorDetail(SentinelVesselModelChildValueDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SentinelVesselModelExpertTypeFactorDetailResponse>, SentinelVesselModelChildValueDetailRequest>("api/v1/SSSentinelAPI/GetSentinelVesselModelFactorDetail", request, cancellationToken);
        }

        public Task<List<VesselSentinelScoreResponse>> GetVesselSentinelScore(List<string> vesselIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselSentinelScoreResponse>, List<string>>("api/v1/SSSentinelAPI/GetVesselSentinelScore", vesselIds, cancellationToken);
        }

        public Task<object> GetVesselSentinelValueById(string vesselId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSSentinelAPI/GetVesselSentinelValueById?vesselId={0}", cancellationToken, QueryString.Value(vesselId));
        }
    }
}
