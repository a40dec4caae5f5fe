using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the ProcurementAPI web API at the address in appSettings["ProcurementServiceAPI"].
    /// </summary>
    public class ProcurementServiceAPI : WebApiService, IProcurementServiceAPI
    {
        public ProcurementServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["ProcurementServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetComponentsForOrderLookup(object requestComponent, global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/ProcurementAPI/GetComponentsForOrderLookup?requestComponent={0}", QueryString.Value(requestComponent)), request, cancellationToken);
        }

        public Task<object> GetManagementVesselLookup(object vesselFilter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ProcurementAPI/GetManagementVesselLookup", vesselFilter, cancellationToken);
        }

        public Task<object> GetProjectLookupSearch(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/ProcurementAPI/GetProjectLookupSearch", searchRequest, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetVesselAuxListPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, object searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/ProcurementAPI/GetVesselAuxListPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }
    }
}
