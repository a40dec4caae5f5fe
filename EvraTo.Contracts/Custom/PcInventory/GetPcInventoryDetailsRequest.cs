/*
 * Two-string request. The vessel member is serialized under its exact lowercase name vesId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PcInventory
{
    [DataContract]
    public class GetPcInventoryDetailsRequest
    {
        [DataMember]
        public string PcId { get; set; }
        [DataMember]
        public string vesId { get; set; }
    }
}
