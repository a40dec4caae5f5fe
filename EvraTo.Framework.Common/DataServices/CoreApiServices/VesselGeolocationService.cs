/*
 * Wraps one route of the VesselGeolocationAPI. The constructor gives the base WebApiService the
 * address under the VesselGeolocationService app setting and turns token use on. GetEcdisWaypoints
 * passes a relative path template to the base class's Get.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PortWeather;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the VesselGeolocationAPI web API at the address in appSettings["VesselGeolocationService"].
    /// </summary>
    public class VesselGeolocationService : WebApiService, IVesselGeolocationService
    {
        public VesselGeolocationService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["VesselGeolocationService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<EcdisWaypoint>> GetEcdisWaypoints(string posId)
        {
            // No CancellationToken is passed here, so this call goes through a Get overload that
            // takes only the template and the QueryString.Value result.
            return this.Get<List<EcdisWaypoint>>("api/v1/VesselGeolocationAPI/GetEcdisWaypoints?posId={0}", QueryString.Value(posId));
        }
    }
}
