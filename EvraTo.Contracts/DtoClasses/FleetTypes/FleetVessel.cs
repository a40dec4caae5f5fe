/*
 * Links a VesId to a fleet through FltId and FlvId, with a CoyId and a nested Vessel that carries
 * only VesName.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FleetTypes
{
    [DataContract]
    public class FleetVessel
    {
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public FleetVesselTypes.Vessel Vessel { get; set; }
        [DataMember]
        public string FltId { get; set; }
        [DataMember]
        public string FlvId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
    }
}
