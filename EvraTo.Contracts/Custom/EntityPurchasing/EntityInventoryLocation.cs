/*
 * Records the quantity of one inventory part at one named location. Quantity and Deleted are
 * nullable, so either can be left unknown.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInventoryLocation
    {
        [DataMember]
        public string EilId { get; set; }
        [DataMember]
        public string EpiId { get; set; }
        [DataMember]
        public int? Quantity { get; set; }
        [DataMember]
        public bool? Deleted { get; set; }
        [DataMember]
        public string LocationName { get; set; }
    }
}
