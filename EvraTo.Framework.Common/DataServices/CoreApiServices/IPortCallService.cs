using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Port;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the PortCallAPI web API.
    /// </summary>
    public interface IPortCallService
    {
        /// <summary>
        /// GET api/v1/PortCallAPI/GetPortDetailsById
        /// </summary>
        Task<PortDetailsResponse> GetPortDetailsById(string portId, CancellationToken cancellationToken);
    }
}
