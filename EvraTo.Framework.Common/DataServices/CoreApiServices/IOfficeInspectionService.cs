using System.Threading;
using System.Threading.Tasks;
namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the OfficeInspectionAPI web API.
    /// </summary>
    public interface IOfficeInspectionService
    {
        /// <summary>
        /// GET api/v1/OfficeInspectionAPI/GetMotoMocoVesselLookup
        /// </summary>
        Task<object> GetMotoMocoVesselLookup(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeInspectionAPI/GetVesselLightById
        /// </summary>
        Task<global::EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails> GetVesselLightById(string id);
    }
}
