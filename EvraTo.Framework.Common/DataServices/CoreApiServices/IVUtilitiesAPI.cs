using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VUtilitiesAPI web API.
    /// </summary>
    public interface IVUtilitiesAPI
    {
        /// <summary>
        /// POST api/v1/VUtilitiesAPI/GetShortenURL
        /// </summary>
        Task<object> GetShortenURL(object request, CancellationToken cancellationToken);
    }
}
