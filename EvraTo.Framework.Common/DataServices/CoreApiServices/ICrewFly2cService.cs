using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.CrewFly2c;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the CrewFly2cAPI web API.
    /// </summary>
    public interface ICrewFly2cService
    {
        /// <summary>
        /// POST api/v1/CrewFly2cAPI/GetCrewFlightBookingDetailsAsync
        /// </summary>
        Task<List<CrewFlightBookingDetails>> GetCrewFlightBookingDetailsAsync(CrewFlightBookingRequest request, CancellationToken cancellationToken);
    }
}
