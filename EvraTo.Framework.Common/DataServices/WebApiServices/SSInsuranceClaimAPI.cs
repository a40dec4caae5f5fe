using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSInsuranceClaimAPI web API at the address in appSettings["SSInsuranceClaimAPI"].
    /// </summary>
    public class SSInsuranceClaimAPI : WebApiService, ISSInsuranceClaimAPI
    {
        public SSInsuranceClaimAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSInsuranceClaimAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetInsuranceClaimDamageReport(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSInsuranceClaimAPI/GetInsuranceClaimDamageReport", request, cancellationToken);
        }

        public Task<object> SaveInsuranceClaimDamageReport(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSInsuranceClaimAPI/SaveInsuranceClaimDamageReport", entity, cancellationToken);
        }
    }
}
