/*
 * Links one vessel management identifier to a fleet through FleetVesselId, with an IsDeleted flag.
 * UserFleetDetail carries a list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Security
{
    [DataContract]
    public class FleetVesselDetail
    {
        [DataMember]
        public string FleetVesselId { get; set; }
        [DataMember]
        public string VesselManagementId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
