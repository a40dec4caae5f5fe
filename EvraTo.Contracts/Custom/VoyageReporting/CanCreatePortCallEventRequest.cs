/*
 * Asks whether a port call event can be created for PositionListId on VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class CanCreatePortCallEventRequest
    {
        [DataMember]
        public string PositionListId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
