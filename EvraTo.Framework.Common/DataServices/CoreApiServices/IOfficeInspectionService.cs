using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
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
        Task<List<ManagementVesselDetail>> GetMotoMocoVesselLookup(string searchText, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/OfficeInspectionAPI/GetVesselLightById
        /// </summary>
        Task<VesselDetails> GetVesselLightById(string id);
    }
}
