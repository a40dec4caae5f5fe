/*
 * Holds one weather reading at a point of a vessel's route as a data contract. It carries the
 * position and distances, the wind's direction and speed as SpeedBeaufort and SpeedMS, a nullable
 * reading date, and the vessel's IMO number and name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class JourneyRoutesWeather
    {
        [DataMember]
        public int Distance { get; set; }
        [DataMember]
        public double Longitude { get; set; }
        [DataMember]
        public double Latitude { get; set; }
        [DataMember]
        public long TrackDistance { get; set; }
        [DataMember]
        public string Direction { get; set; }
        [DataMember]
        public string LocationStr { get; set; }
        [DataMember]
        public int SpeedBeaufort { get; set; }
        [DataMember]
        public decimal SpeedMS { get; set; }
        [DataMember]
        public DateTime? WeatherDate { get; set; }
        [DataMember]
        public string VesselImo { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
