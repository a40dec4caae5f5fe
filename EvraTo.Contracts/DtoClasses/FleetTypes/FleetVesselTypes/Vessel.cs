/*
 * Carries only a VesName and is nested inside FleetVessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.FleetTypes.FleetVesselTypes
{
    [DataContract]
    public class Vessel
    {
        [DataMember]
        public string VesName { get; set; }
    }
}
