/*
 * Request identifying a bunker event by PosId within the vessel given by VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class BunkerEventDetailRequest
    {
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
