/*
 * Returns the latest port call event that was found: its EventId, EventName and PsfId, plus a
 * nullable EventDate that may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class LatestPortCallEventResponse
    {
        [DataMember]
        public DateTime? EventDate { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public string EventName { get; set; }
        [DataMember]
        public string EventId { get; set; }
    }
}
