/*
 * One route point made of a latitude, a longitude and a TrackDistance; all three are doubles that
 * default to 0, so an unset point cannot be told apart from one at 0, 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.PortWeather
{
    [DataContract]
    public class RoutePoint
    {
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double TrackDistance { get; set; }
    }
}
