/*
 * Wraps one POST call of the AccountLedgerOMNI web API. The constructor reads the base address key
 * each time an instance is built and tells WebApiService that calls need an access token.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the AccountLedgerOMNI web API at the address in appSettings["AccountLedgerOMNI"].
    /// </summary>
    public class AccountLedgerOMNI : WebApiService, IAccountLedgerOMNI
    {
        public AccountLedgerOMNI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["AccountLedgerOMNI"], requiresToken: true, token, logger)
        {
        }

        public Task<EvraTo.Framework.Common.Model.Finance.UpdateResponse> UpdateEntityGLTransactionAuxiliary(object auxRequest, CancellationToken cancellationToken)
        {
            // The request is typed as object, so any body compiles and is posted without a shape
            // check here; the reply is read as an UpdateResponse.
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Finance.UpdateResponse, object>("api/v1/AccountLedgerOMNI/UpdateEntityGLTransactionAuxiliary", auxRequest, cancellationToken);
        }
    }
}
