using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetShipsureChannels(object request, CancellationToken cancellationToken);
    }
}
