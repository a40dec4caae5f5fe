/*
 * A mutable latitude and longitude pair in doubles; the parameterless constructor leaves both at
 * 0.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    public class Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }
}
