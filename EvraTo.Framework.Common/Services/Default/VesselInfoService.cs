/*
 * Wraps the vessel-information web service: each lookup is a GET built from a format string and
 * QueryString values. Blank IMO numbers are answered with null without any request. Image bytes
 * are decoded here into a frozen bitmap. DistanceTo makes no call at all; it applies the haversine
 * formula with a mean Earth radius.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls.Map;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives vessel positions, images and weather from the vessel-information web service at the
    /// address in appSettings["VesselInfoService"] (one route per method); distances are computed here.
    /// </summary>
    public class VesselInfoService : WebApiService, IVesselInfoService
    {
        /// <summary>
        /// The mean Earth radius in kilometres; all three units are derived from it.
        /// </summary>
        private const double EarthRadiusKilometres = 6371.0088;

        public VesselInfoService(LogMonitoring logger)
            : base(ConfigurationManager.AppSettings["VesselInfoService"], requiresToken: false, null, logger)
        {
        }

        /// <inheritdoc />
        public double DistanceTo(double latitude1, double longitude1, double latitude2, double longitude2, char unit)
        {
            // Haversine formula. Example, from (0,0) to (0,1): deltaLambda is 0.017453 rad, a is
            // 7.615e-5, and the distance is 6371.0088 × 0.017453 ≈ 111.19 km.
            var phi1 = ToRadians(latitude1);
            var phi2 = ToRadians(latitude2);
            var deltaPhi = ToRadians(latitude2 - latitude1);
            var deltaLambda = ToRadians(longitude2 - longitude1);
            var a = Math.Sin(deltaPhi / 2) * Math.Sin(deltaPhi / 2)
                + Math.Cos(phi1) * Math.Cos(phi2) * Math.Sin(deltaLambda / 2) * Math.Sin(deltaLambda / 2);
            // Atan2 of √a and √(1−a) gives the central angle; doubled and scaled by the radius, it
            // gives kilometres.
            var kilometres = 2 * EarthRadiusKilometres * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            // The unit is case-insensitive. 'K' gives kilometres, and 'N' gives nautical miles
            // (111.19 km ≈ 60.04). Any other character gives statute miles (≈ 69.09).
            switch (char.ToUpperInvariant(unit))
            {
                case 'K':
                    return kilometres;
                case 'N':
                    return kilometres / 1.852;
                default:
                    return kilometres / 1.609344;
            }
        }

        /// <inheritdoc />
        public async Task<object> GetVesseImage(string imo, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(imo))
            {
                return null;
            }

            var bytes = await this.Get<byte[]>("api/v1/VesselInfoService/GetVesselImage?imo={0}", cancellationToken, QueryString.Value(imo));
            // A null or empty body means no image and gives null rather than a decoding error.
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }

            using (var stream = new MemoryStream(bytes))
            {
                var image = new BitmapImage();
                image.BeginInit();
                // OnLoad decodes during EndInit, which lets the MemoryStream be disposed when the
                // using block ends.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                // Freezing lets threads other than the one that ran the decode use the image.
                image.Freeze();
                return image;
            }
        }

        /// <inheritdoc />
        public Task<VesselPositionInfo> GetVesselInfo(string imo, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(imo))
            {
                // A completed null task keeps the method's result type without calling the
                // service.
                return Task.FromResult<VesselPositionInfo>(null);
            }

            return this.Get<VesselPositionInfo>("api/v1/VesselInfoService/GetVesselInfo?imo={0}", cancellationToken, QueryString.Value(imo));
        }

        /// <inheritdoc />
        public Task<VesselWeatherInfo> GetWeatherInfo(Location location, CancellationToken cancellationToken)
        {
            return this.Get<VesselWeatherInfo>("api/v1/VesselInfoService/GetWeatherInfo?latitude={0}&longitude={1}", cancellationToken, QueryString.Value(location.Latitude), QueryString.Value(location.Longitude));
        }

        /// <inheritdoc />
        public Task<List<PolestarVesselPosition>> GetVesselPositionsInRange(string vesselId, DateTime dateFrom, DateTime dateTo, CancellationToken cancellationToken)
        {
            return this.Get<List<PolestarVesselPosition>>("api/v1/VesselInfoService/GetVesselPositionsInRange?vesselId={0}&dateFrom={1}&dateTo={2}", cancellationToken, QueryString.Value(vesselId), QueryString.Value(dateFrom), QueryString.Value(dateTo));
        }

        private static double ToRadians(double degrees)
        {
            // Degrees to radians, as Math.Sin and Math.Cos expect.
            return degrees * Math.PI / 180.0;
        }
    }
}
