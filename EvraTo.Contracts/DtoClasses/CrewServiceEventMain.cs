/*
 * Carries one crew service event as a data contract with ids only and no display text, a slimmer
 * shape than CrewServiceEventDetail. EventDate is nullable here, so an event can be sent without a
 * date. IsCancelled is a plain bool that defaults to false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewServiceEventMain
    {
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string EventId { get; set; }
        [DataMember]
        public string EventTypeId { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
    }
}
