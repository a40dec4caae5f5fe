using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the FleetAPI web API.
    /// </summary>
    public interface IFleetAPI
    {
        /// <summary>
        /// POST api/v1/FleetAPI/GetVesFleetDetails
        /// </summary>
        Task<object> GetVesFleetDetails(object fleetRequest, CancellationToken cancellationToken);
    }
}
