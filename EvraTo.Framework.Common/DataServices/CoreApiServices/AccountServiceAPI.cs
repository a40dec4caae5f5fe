/*
 * Wraps three AccountAPI calls: two paged auxiliary list searches that POST a PagedRequest body,
 * and a nationality lookup by GET. Text filters go into the query string after passing through
 * QueryString.Value, while paging travels in the body.
 */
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
    /// Calls the AccountAPI web API at the address in appSettings["AccountServiceAPI"].
    /// </summary>
    public class AccountServiceAPI : WebApiService, IAccountServiceAPI
    {
        public AccountServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<PagedResponse<List<AuxiliaryResponse>>> GetCrewRankListForAuxPaged(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            // string.Format puts the search text into the path here, before the call, and the
            // PagedRequest is posted as the body.
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, PagedRequest>(string.Format("api/v1/AccountAPI/GetCrewRankListForAuxPaged?searchText={0}", QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<PagedResponse<List<AuxiliaryResponse>>> GetGeneralAuxListByTypePaged(PagedRequest request, string seasonal, string searchText, CancellationToken cancellationToken)
        {
            // The two query values, seasonal and searchText, fill {0} and {1} in order; swapping
            // the arguments would swap them in the URL.
            return this.PostAsJSon<PagedResponse<List<AuxiliaryResponse>>, PagedRequest>(string.Format("api/v1/AccountAPI/GetGeneralAuxListByTypePaged?seasonal={0}&searchText={1}", QueryString.Value(seasonal), QueryString.Value(searchText)), request, cancellationToken);
        }

        public Task<List<Lookup>> GetNationalityLookup(string searchText, CancellationToken cancellationToken)
        {
            // Unlike the POST calls, the path keeps its {0} placeholder, and the search value is
            // passed as an extra argument after the cancellation token.
            return this.Get<List<Lookup>>("api/v1/AccountAPI/GetNationalityLookup?searchText={0}", cancellationToken, QueryString.Value(searchText));
        }
    }
}
