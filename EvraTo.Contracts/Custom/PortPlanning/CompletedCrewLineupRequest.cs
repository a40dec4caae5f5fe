/*
 * Request body holding just an LnpId and a VesselId; both are strings and may arrive null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class CompletedCrewLineupRequest
    {
        [DataMember]
        public string LnpId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
