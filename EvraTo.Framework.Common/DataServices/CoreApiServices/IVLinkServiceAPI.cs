using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VLinkAPI web API.
    /// </summary>
    public interface IVLinkServiceAPI
    {
        /// <summary>
        /// POST api/v1/VLinkAPI/CreateObserverGroupByVessels
        /// </summary>
        Task<bool> CreateObserverGroupByVessels(object request, CancellationToken cancellationToken);
    }
}
