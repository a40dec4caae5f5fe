using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.DataServices.WebApiServices;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AccountAPI web API at the address in appSettings["AccountServiceAPI"].
    /// </summary>
    public class AccountServiceAPI : WebApiService, IAccountServiceAPI
    {
        public AccountServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetCrewRankListForAuxPaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/AccountAPI/GetCrewRankListForAuxPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(global::EvraTo.DataServices.Shared.Contracts.PagedRequest request, string seasonal, object searchText, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<global::EvraTo.DataServices.Shared.PagedResponse<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Accounts.AuxiliaryResponse>>, global::EvraTo.DataServices.Shared.Contracts.PagedRequest>(string.Format("api/v1/AccountAPI/GetGeneralAuxListByTypePaged?seasonal={0}&searchText={1}", QueryString.Value(seasonal), QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>> GetNationalityLookup(object searchText, CancellationToken cancellationToken)
        {
            return this.Get<global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Contracts.Common.Lookup>>("api/v1/AccountAPI/GetNationalityLookup?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }
    }
}
