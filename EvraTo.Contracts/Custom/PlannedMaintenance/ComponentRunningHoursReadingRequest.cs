/*
 * Asks for a component's counter readings as of WorkDoneDate. Three flags choose events,
 * revolutions or running hours, and each flag is false when omitted.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ComponentRunningHoursReadingRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public DateTime WorkDoneDate { get; set; }
        [DataMember]
        public bool HasEvents { get; set; }
        [DataMember]
        public bool HasRevolutions { get; set; }
        [DataMember]
        public bool HasRunningHours { get; set; }
    }
}
