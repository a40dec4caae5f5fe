/*
 * Request naming a vessel and an inventory entry as strings; both arrive null when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class GetPcInventoryDetailByPciIdRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PcInventoryId { get; set; }
    }
}
