using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.PortWeather;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselGeolocationAPI web API.
    /// </summary>
    public interface IVesselGeolocationService
    {
        /// <summary>
        /// GET api/v1/VesselGeolocationAPI/GetEcdisWaypoints
        /// </summary>
        Task<List<EcdisWaypoint>> GetEcdisWaypoints(string posId);
    }
}
