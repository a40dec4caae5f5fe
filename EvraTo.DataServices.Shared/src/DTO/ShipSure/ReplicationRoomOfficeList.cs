/*
 * Serializable pairing of a company identifier with its company name.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.DTO.ShipSure
{
    [DataContract]
    public class ReplicationRoomOfficeList
    {
        [DataMember]
        public string CompanyID { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
    }
}
