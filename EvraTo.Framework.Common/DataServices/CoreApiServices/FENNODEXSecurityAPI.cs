using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the FENNODEXSecurityAPI web API at the address in appSettings["FENNODEXSecurityAPI"].
    /// </summary>
    public class FENNODEXSecurityAPI : WebApiService, IFENNODEXSecurityAPI
    {
        public FENNODEXSecurityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["FENNODEXSecurityAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetRoleDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/FENNODEXSecurityAPI/GetRoleDetails", request, cancellationToken);
        }
    }
}
