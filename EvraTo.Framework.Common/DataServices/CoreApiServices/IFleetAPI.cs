using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common;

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
        Task<List<VesFleetDetailResponseV2>> GetVesFleetDetails(VesFleetDetailRequestV2 fleetRequest, CancellationToken cancellationToken);
    }
}
