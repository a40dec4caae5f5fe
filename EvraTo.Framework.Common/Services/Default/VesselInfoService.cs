using System;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives vessel positions, images and weather; distances are computed here, the position and
    /// weather calls come with the data-service clients.
    /// </summary>
    public class VesselInfoService : IVesselInfoService
    {
        private const double EarthRadiusKilometres = 6371.0088;

        /// <inheritdoc />
        public double DistanceTo(double latitude1, double longitude1, double latitude2, double longitude2, char unit)
        {
            var phi1 = ToRadians(latitude1);
            var phi2 = ToRadians(latitude2);
            var deltaPhi = ToRadians(latitude2 - latitude1);
            var deltaLambda = ToRadians(longitude2 - longitude1);
            var a = Math.Sin(deltaPhi / 2) * Math.Sin(deltaPhi / 2)
                + Math.Cos(phi1) * Math.Cos(phi2) * Math.Sin(deltaLambda / 2) * Math.Sin(deltaLambda / 2);
            var kilometres = 2 * EarthRadiusKilometres * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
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

        private static double ToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }
    }
}
