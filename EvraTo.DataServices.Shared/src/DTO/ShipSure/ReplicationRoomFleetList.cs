/*
 * Serializable per-fleet summary with company and fleet identifiers, a description, and counts of
 * live and total vessels.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.DTO.ShipSure
{
    [DataContract]
    public class ReplicationRoomFleetList
    {
        [DataMember]
        public int LiveVessels { get; set; }
        [DataMember]
        public int TotalVessels { get; set; }
        [DataMember]
        public string CompanyID { get; set; }
        [DataMember]
        public string FleetId { get; set; }
        [DataMember]
        public string FleetDesc { get; set; }
    }
}
