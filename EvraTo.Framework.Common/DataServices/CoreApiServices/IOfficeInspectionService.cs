using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;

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
        Task<VesselDetails> GetVesselLightById(string id);
    }
}
