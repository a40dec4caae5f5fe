using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VChat;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VChatAPI web API.
    /// </summary>
    public interface IVChatServiceAPI
    {
        /// <summary>
        /// POST api/v1/VChatAPI/GetShipsureChannels
        /// </summary>
        Task<List<VChatChannelItemResponse>> GetShipsureChannels(VChatChannelItemRequest request, CancellationToken cancellationToken);
    }
}
