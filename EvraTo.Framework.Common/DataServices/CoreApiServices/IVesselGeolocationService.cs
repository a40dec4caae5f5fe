using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetEcdisWaypoints(object posId);
    }
}
