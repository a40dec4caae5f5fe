using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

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

        public Task<object> GetCrewFlightBookingDetailsAsync(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/CrewFly2cAPI/GetCrewFlightBookingDetailsAsync", request, cancellationToken);
        }
    }
}
