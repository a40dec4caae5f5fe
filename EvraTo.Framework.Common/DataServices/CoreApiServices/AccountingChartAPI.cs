using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<object> GetAccountDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/AccountingChartAPI/GetAccountDetails", request, cancellationToken);
        }
    }
}
