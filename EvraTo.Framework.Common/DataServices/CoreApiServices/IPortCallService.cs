using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetPortDetailsById(string portId, CancellationToken cancellationToken);
    }
}
