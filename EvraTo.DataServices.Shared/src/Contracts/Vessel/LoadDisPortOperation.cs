/*
 * Pairs a vessel and port with a cargo description and a float TotalCargoOnVessel, which reads as
 * 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class LoadDisPortOperation
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string CargoDescription { get; set; }
        [DataMember]
        public float TotalCargoOnVessel { get; set; }
    }
}
