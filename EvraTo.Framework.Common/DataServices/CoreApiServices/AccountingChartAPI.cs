/*
 * Wraps one call of the AccountingChartAPI web API, reached at the configured base address with an
 * access token.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AccountingChartAPI web API at the address in appSettings["AccountingChartAPI"].
    /// </summary>
    public class AccountingChartAPI : WebApiService, IAccountingChartAPI
    {
        public AccountingChartAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountingChartAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<AccountDetailsResponse>> GetAccountDetails(AccountDetailsRequest request, CancellationToken cancellationToken)
        {
            // Posts an AccountDetailsRequest and reads the reply as a list of
            // AccountDetailsResponse. The result Task is returned as is, so the caller does the
            // awaiting.
            return this.PostAsJSon<List<AccountDetailsResponse>, AccountDetailsRequest>("api/v1/AccountingChartAPI/GetAccountDetails", request, cancellationToken);
        }
    }
}
