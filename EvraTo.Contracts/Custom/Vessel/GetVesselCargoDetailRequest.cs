/*
 * Asks for cargo detail by VesselId and VgtId, the same two keys that VesselCargoDetail carries.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class GetVesselCargoDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VgtId { get; set; }
    }
}
