/*
 * Holds nullable dates for an order's stages. Any of them can be null, and nothing in this class
 * enforces that they run in sequence.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderTrackerDetail
    {
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public DateTime? AuthoriseDate { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? DueForDeliveryDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
    }
}
