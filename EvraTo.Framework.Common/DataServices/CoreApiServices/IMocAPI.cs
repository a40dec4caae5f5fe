using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.MOC;
using EvraTo.Framework.Common.Model.VesselDetails;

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
        Task<List<DashboardMocCountStatisticResponse>> GetVesselMocCount(VesselDetailForSelectedMenuTypeReq request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/MocAPI/GetVesselMocDetails
        /// </summary>
        Task<List<DashboardMocDetailStatisticResponse>> GetVesselMocDetails(DashboardMocDetailsStatisticRequest vesselDetailForSelectedMenuTypeReq, CancellationToken cancellationToken);
    }
}
