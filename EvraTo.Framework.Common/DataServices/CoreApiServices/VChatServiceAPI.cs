/*
 * Exposes one VChatAPI call that hands a VChatChannelItemRequest to the inherited PostAsJSon
 * helper and returns a list of channel items. It uses the address in the VChatServiceAPI setting
 * and a required access token.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VChat;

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

        /// <summary>
        /// The caller's cancellationToken is forwarded, so a pending request can be cancelled from
        /// outside.
        /// </summary>
        public Task<List<VChatChannelItemResponse>> GetShipsureChannels(VChatChannelItemRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VChatChannelItemResponse>, VChatChannelItemRequest>("api/v1/VChatAPI/GetShipsureChannels", request, cancellationToken);
        }
    }
}
