using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VesselServiceOMNI web API.
    /// </summary>
    public interface IVesselServiceOMNI
    {
        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselAuxByAuxCodes
        /// </summary>
        Task<object> GetVesselAuxByAuxCodes(object vesselAuxReq, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselDetails
        /// </summary>
        Task<object> GetVesselDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VesselServiceOMNI/GetVesselReponsibility2
        /// </summary>
        Task<GlobalSettings> GetVesselReponsibility2(object request, CancellationToken cancellationToken);
    }
}
