using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VChatAPI web API at the address in appSettings["VChatServiceAPI"].
    /// </summary>
    public class VChatServiceAPI : WebApiService, IVChatServiceAPI
    {
        public VChatServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VChatServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetShipsureChannels(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/VChatAPI/GetShipsureChannels", request, cancellationToken);
        }
    }
}
