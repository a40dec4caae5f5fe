using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.VUtilities;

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
        Task<GenerateShortValueResponse> GetShortenURL(GenerateShortValueRequest<Value> request, CancellationToken cancellationToken);
    }
}
