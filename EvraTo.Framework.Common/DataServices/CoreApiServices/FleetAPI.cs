using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the FleetAPI web API at the address in appSettings["FleetAPI"].
    /// </summary>
    public class FleetAPI : WebApiService, IFleetAPI
    {
        public FleetAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["FleetAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<object> GetVesFleetDetails(object fleetRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/FleetAPI/GetVesFleetDetails", fleetRequest, cancellationToken);
        }
    }
}
