/*
 * Turns one crew flight booking lookup into a typed call. The constructor reads the base address
 * from configuration and hands it, with the access token and logger, to WebApiService. The method
 * passes its request, a route relative to that address and the cancellation token to PostAsJSon,
 * and returns that task unchanged.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewFly2c;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the CrewFly2cAPI web API at the address in appSettings["CrewFly2cService"].
    /// </summary>
    public class CrewFly2cService : WebApiService, ICrewFly2cService
    {
        public CrewFly2cService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["CrewFly2cService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CrewFlightBookingDetails>> GetCrewFlightBookingDetailsAsync(CrewFlightBookingRequest request, CancellationToken cancellationToken)
        {
            // The task is returned without await, so an exception thrown synchronously inside
            // PostAsJSon reaches the caller directly instead of being stored in the task.
            return this.PostAsJSon<List<CrewFlightBookingDetails>, CrewFlightBookingRequest>("api/v1/CrewFly2cAPI/GetCrewFlightBookingDetailsAsync", request, cancellationToken);
        }
    }
}
