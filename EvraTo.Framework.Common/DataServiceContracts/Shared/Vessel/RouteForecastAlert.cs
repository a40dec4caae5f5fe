/*
 * Describes a weather warning for a vessel's journey between two ports, with the vessel's details
 * held as JSON text in VesselDetails.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using EvraTo.Framework.Common.Model;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class RouteForecastAlert
    {
        [DataMember]
        public JourneyRoutesWeather WeatherWarning { get; set; }
        [DataMember]
        public string Imo { get; set; }
        /// <summary>
        /// The vessel that VesselDetails describes as JSON; null when there is none.
        /// </summary>
        [IgnoreDataMember]
        public VesselDetails VesselDetailsObj
        {
            // Each read parses VesselDetails again and returns a new object, so changes to that
            // object never reach the string. Null or whitespace text yields null, and text that is
            // not valid JSON makes JsonConvert throw.
            get { return string.IsNullOrWhiteSpace(VesselDetails) ? null : JsonConvert.DeserializeObject<VesselDetails>(VesselDetails); }
        }
        [DataMember]
        public string EndPortCoordinate { get; set; }
        [DataMember]
        public string EndPortCountry { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        /// <summary>
        /// Both journey dates are non-nullable, so unset ones read as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime JourneyCompletedDate { get; set; }
        [DataMember]
        public DateTime JourneyStartDate { get; set; }
        [DataMember]
        public string StartPortCoordinate { get; set; }
        [DataMember]
        public string StartPortCountry { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public string VesselDetails { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
