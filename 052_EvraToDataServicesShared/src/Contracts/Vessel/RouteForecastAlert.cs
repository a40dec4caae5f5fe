using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class RouteForecastAlert
    {
        [DataMember]
        public string WeatherWarning { get; set; }
        [DataMember]
        public string Imo { get; set; }
        [DataMember]
        public string VesselDetailsObj { get; set; }
        [DataMember]
        public string EndPortCoordinate { get; set; }
        [DataMember]
        public string EndPortCountry { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        [DataMember]
        public DateTime? JourneyCompletedDate { get; set; }
        [DataMember]
        public DateTime? JourneyStartDate { get; set; }
        public static string SpeedBeaufort { get; set; }
        [DataMember]
        public string StartPortCoordinate { get; set; }
        [DataMember]
        public string StartPortCountry { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public List<object> VesselDetails { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
