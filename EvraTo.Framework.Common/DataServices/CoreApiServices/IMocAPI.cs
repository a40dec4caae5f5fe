using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the MocAPI web API.
    /// </summary>
    public interface IMocAPI
    {
        /// <summary>
        /// POST api/v1/MocAPI/GetVesselMocCount
        /// </summary>
        Task<object> GetVesselMocCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MocAPI/GetVesselMocDetails
        /// </summary>
        Task<object> GetVesselMocDetails(object vesselDetailForSelectedMenuTypeReq, CancellationToken cancellationToken);
    }
}
