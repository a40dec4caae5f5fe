/*
 * Exposes one VSecurityAPI call, SyncOmniUser, which hands a SyncOmniUserRequest to PostAsJSon and
 * returns a SyncOmniUserResponse. It uses a required access token and the address in the
 * VSecurityAPI setting.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Security;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VSecurityAPI web API at the address in appSettings["VSecurityAPI"].
    /// </summary>
    public class VSecurityAPI : WebApiService, IVSecurityAPI
    {
        public VSecurityAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VSecurityAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The cancellation token is forwarded, so the caller can cancel the sync request.
        /// </summary>
        public Task<SyncOmniUserResponse> SyncOmniUser(SyncOmniUserRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SyncOmniUserResponse, SyncOmniUserRequest>("api/v1/VSecurityAPI/SyncOmniUser", request, cancellationToken);
        }
    }
}
