using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VLink;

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
        Task<bool> CreateObserverGroupByVessels(CreateObserverGroupByVesselsRequest request, CancellationToken cancellationToken);
    }
}
