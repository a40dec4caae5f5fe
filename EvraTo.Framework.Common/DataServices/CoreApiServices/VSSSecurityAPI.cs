using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VSSSecurityAPI web API at the address in appSettings["VSSSecurityAPI"].
    /// </summary>
    public class VSSSecurityAPI : WebApiService, IVSSSecurityAPI
    {
        public VSSSecurityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VSSSecurityAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<UpdateResponse<string>> GetRoleDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<string>, object>("api/v1/VSSSecurityAPI/GetRoleDetails", request, cancellationToken);
        }

        public Task<object> GetUserDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VSSSecurityAPI/GetUserDetails", request, cancellationToken);
        }

        public Task<object> GetUserEmailDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VSSSecurityAPI/GetUserEmailDetails", request, cancellationToken);
        }
    }
}
