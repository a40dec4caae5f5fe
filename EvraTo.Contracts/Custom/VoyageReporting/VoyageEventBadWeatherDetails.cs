/*
 * Carries one event's weather maxima as a data contract: an optional integer wind scale beside
 * string wind and swell fields, with the event's id, name and date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageEventBadWeatherDetails
    {
        [DataMember]
        public int? MaxWindForceScale { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date serializes as DateTime.MinValue rather than nil.
        /// </summary>
        [DataMember]
        public DateTime EventDate { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string MaxSwellLength { get; set; }
        [DataMember]
        public string MaxSwellLengthDscription { get; set; }
        [DataMember]
        public string MaxWindForce { get; set; }
    }
}
