using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    /// <summary>
    /// One waypoint of a recommended ECDIS route: its position, the leg to it (nm, hours) and the
    /// totals from the start of the route, and the planned speed (kn).
    /// </summary>
    [DataContract]
    public class EcdisWaypoint
    {
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double WaypointDistance { get; set; }
        [DataMember]
        public double CumulativeDistance { get; set; }
        [DataMember]
        public double WaypointTimeHours { get; set; }
        [DataMember]
        public double CumulativeTimeHours { get; set; }
        [DataMember]
        public double Speed { get; set; }
    }
}
