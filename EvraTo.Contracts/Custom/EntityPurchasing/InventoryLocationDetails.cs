/*
 * Describes the quantity at one inventory location: its EilId and description, the current
 * quantity and the quantity changed.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class InventoryLocationDetails
    {
        /// <summary>
        /// Neither quantity is nullable, so an omitted quantity reads as 0.
        /// </summary>
        [DataMember]
        public int ChangedQuantity { get; set; }
        [DataMember]
        public int CurrentQuantity { get; set; }
        [DataMember]
        public string EilId { get; set; }
        [DataMember]
        public string LocationDescription { get; set; }
    }
}
