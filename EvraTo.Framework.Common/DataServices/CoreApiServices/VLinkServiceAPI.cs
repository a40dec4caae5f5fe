/*
 * Exposes a single VLinkAPI call that hands a CreateObserverGroupByVesselsRequest to PostAsJSon
 * and returns a bool. It uses a required access token and the address in the VLinkServiceAPI
 * setting.
 */
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VLink;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VLinkAPI web API at the address in appSettings["VLinkServiceAPI"].
    /// </summary>
    public class VLinkServiceAPI : WebApiService, IVLinkServiceAPI
    {
        public VLinkServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VLinkServiceAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The caller's cancellation token is forwarded to PostAsJSon.
        /// </summary>
        public Task<bool> CreateObserverGroupByVessels(CreateObserverGroupByVesselsRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, CreateObserverGroupByVesselsRequest>("api/v1/VLinkAPI/CreateObserverGroupByVessels", request, cancellationToken);
        }
    }
}
