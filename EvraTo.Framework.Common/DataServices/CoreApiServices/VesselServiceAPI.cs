using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselAPI web API at the address in appSettings["VesselServiceAPI"].
    /// </summary>
    public class VesselServiceAPI : WebApiService, IVesselServiceAPI
    {
        public VesselServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string accountingCompanyId, object searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/VesselAPI/GetInsuranceClaimsByCoyIdPaged?accountingCompanyId={0}&searchText={1}", QueryString.Value(accountingCompanyId), QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<object> SearchPortsPaged(string searchText, global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/VesselAPI/SearchPortsPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }
    }
}
