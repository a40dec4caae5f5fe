/*
 * Asks for the latest port call event for VesId and PosId, with an optional PsfId; IsForFAOP
 * defaults to false when it is left out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class LatestPortCallEventRequest
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string PsfId { get; set; }
        [DataMember]
        public bool IsForFAOP { get; set; }
    }
}
