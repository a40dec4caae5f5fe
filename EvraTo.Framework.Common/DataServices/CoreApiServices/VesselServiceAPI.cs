using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<PagedResponse<List<AuxiliaryResponse>>> GetInsuranceClaimsByCoyIdPaged(PagedRequest request, string accountingCompanyId, string searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, PagedRequest>(string.Format("api/v1/VesselAPI/GetInsuranceClaimsByCoyIdPaged?accountingCompanyId={0}&searchText={1}", QueryString.Value(accountingCompanyId), QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<PagedResponse<List<PortDetail>>> SearchPortsPaged(string searchText, PagedRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<PortDetail>>, PagedRequest>(string.Format("api/v1/VesselAPI/SearchPortsPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }
    }
}
