/*
 * Describes one vessel journey as a data contract: its start and end ports, dates and coordinates,
 * a wind warning, and the weather alerts along its route. The vessel itself travels as a JSON
 * string and is parsed only when it is read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class RolledUpForecastAlert
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Imo { get; set; }
        [DataMember]
        public int DistanceTravelled { get; set; }
        [DataMember]
        public string StartPortName { get; set; }
        [DataMember]
        public string StartPortCountry { get; set; }
        [DataMember]
        public DateTime JourneyStartDate { get; set; }
        [DataMember]
        public string StartCoordinate { get; set; }
        [DataMember]
        public string EndPortName { get; set; }
        [DataMember]
        public string EndPortCountry { get; set; }
        [DataMember]
        public DateTime JourneyCompletedDate { get; set; }
        [DataMember]
        public string EndCoordinate { get; set; }
        [DataMember]
        public string WindWarning { get; set; }
        [DataMember]
        public List<JourneyRoutesWeather> RouteForecastAlerts { get; set; }
        [DataMember]
        public string VesselDetails { get; set; }
        /// <summary>
        /// The vessel that VesselDetails describes as JSON; null when there is none.
        /// </summary>
        [IgnoreDataMember]
        public EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails VesselDetailsObj
        {
            // Each read parses VesselDetails again with Json.NET, so the result is not cached and
            // changes made to it never reach the string. Null, empty or whitespace text gives
            // null, and malformed JSON throws. Only the string is serialized.
            get { return string.IsNullOrWhiteSpace(VesselDetails) ? null : JsonConvert.DeserializeObject<EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails>(VesselDetails); }
        }
    }
}
