/*
 * A latitude and longitude pair. The parameterless constructor leaves both at 0, and the
 * constructor takes latitude first, the reverse of the X/Y order MapUtils uses for points.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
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
