using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.PortWeather;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Service for sea routes between positions and the weather along them, used by the vessel
    /// position and status views; it calls the sea-route web service at the address in
    /// appSettings["SeaRoutesService"], one route per method.
    /// </summary>
    public class SeaRoutesService : WebApiService
    {
        public SeaRoutesService()
            : base(ConfigurationManager.AppSettings["SeaRoutesService"], requiresToken: false, null, new LogMonitoring(DataServiceClients.LogName))
        {
        }

        /// <summary>
        /// Gets the sea route from <paramref name="from"/> to <paramref name="to"/> for the vessel
        /// <paramref name="imo"/>, waiting for the answer; each end is a <see cref="Location"/>
        /// (sent as its coordinates) or a port call <see cref="VesselPosition"/> (sent as its port code).
        /// The route's first feature holds the points as [longitude, latitude] pairs; null when the
        /// service gives no answer.
        /// </summary>
        public SeaRoutesRouteResponse GetSeaRouteV2(object from, object to, string imo)
        {
            var fromEnd = GetRouteEnd(from, nameof(from));
            var toEnd = GetRouteEnd(to, nameof(to));

            // Run on the thread pool so that waiting here cannot block the caller's synchronisation context.
            return Task.Run(() => this.Get<SeaRoutesRouteResponse>(
                "api/v1/SeaRoutesService/GetSeaRouteV2?fromPort={0}&fromLatitude={1}&fromLongitude={2}&toPort={3}&toLatitude={4}&toLongitude={5}&imo={6}",
                CancellationToken.None,
                fromEnd[0], fromEnd[1], fromEnd[2], toEnd[0], toEnd[1], toEnd[2], QueryString.Value(imo))).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Gets the forecast weather along <paramref name="route"/> for a vessel sailing it at
        /// <paramref name="speed"/> (m/s) from <paramref name="departureEpochSeconds"/> (seconds since
        /// 1970-01-01): one feature per point, in route order; null when the service gives no answer.
        /// </summary>
        public Task<List<SeaRoutesWeatherFeatures>> GetSeaRoutesWeatherV2(SeaRoutesRouteResponse route, double speed, double departureEpochSeconds)
        {
            var targetUri = string.Format("api/v1/SeaRoutesService/GetSeaRoutesWeatherV2?speed={0}&departure={1}", QueryString.Value(speed), QueryString.Value(departureEpochSeconds));
            return this.PostAsJSon<List<SeaRoutesWeatherFeatures>, SeaRoutesRouteResponse>(targetUri, route, CancellationToken.None);
        }

        /// <summary>
        /// Gets the port code, latitude and longitude query values of one end of a route.
        /// </summary>
        private static string[] GetRouteEnd(object end, string parameterName)
        {
            switch (end)
            {
                case Location location:
                    return new[] { string.Empty, QueryString.Value(location.Latitude), QueryString.Value(location.Longitude) };
                case VesselPosition port:
                    return new[] { QueryString.Value(port.PortCode), string.Empty, string.Empty };
                default:
                    throw new ArgumentException("A route end is a location or a port call.", parameterName);
            }
        }
    }
}
