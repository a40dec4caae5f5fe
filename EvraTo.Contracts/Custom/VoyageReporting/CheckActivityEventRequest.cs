/*
 * Asks about an activity event for ActivityId on VesselId. IsSeaPassage is non-nullable, so an
 * omitted flag deserializes as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CheckActivityEventRequest
    {
        [DataMember]
        public string ActivityId { get; set; }
        [DataMember]
        public bool IsSeaPassage { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
