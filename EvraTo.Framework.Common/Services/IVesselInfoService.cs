namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives vessel positions, images and weather.
    /// </summary>
    public interface IVesselInfoService
    {
        /// <summary>
        /// Gets the great-circle distance between two positions (degrees), in kilometres ('K'),
        /// nautical miles ('N') or statute miles (any other unit).
        /// </summary>
        double DistanceTo(double latitude1, double longitude1, double latitude2, double longitude2, char unit);
    }
}
