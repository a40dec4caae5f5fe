using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetCrewFlightBookingDetailsAsync(object request, CancellationToken cancellationToken);
    }
}
