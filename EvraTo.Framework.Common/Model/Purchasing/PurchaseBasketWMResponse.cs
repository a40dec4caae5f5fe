/*
 * Holds stock and quantity figures for one part, alongside PartId and VesId strings, as a
 * serializable data contract. The numeric, date and flag members are nullable, so a value that was
 * never set stays null and can be told apart from 0.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class PurchaseBasketWMResponse
    {
        [DataMember]
        public int? CurrentStock { get; set; }
        [DataMember]
        public int? OprMin { get; set; }
        [DataMember]
        public int? PendingOrderQty { get; set; }
        [DataMember]
        public DateTime? RequestedDate { get; set; }
        [DataMember]
        public int? RequestedOrderQty { get; set; }
        [DataMember]
        public int? TechMin { get; set; }
        [DataMember]
        public int? TotalAllocatedQty { get; set; }
        [DataMember]
        public bool? VivCritical { get; set; }
        [DataMember]
        public string PartId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
