/*
 * Describes one pending order for a spare: order number, status, priority, requested quantity and
 * expected delivery date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class PendingEntityOrderSpareDetail
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string PsoDescription { get; set; }
        [DataMember]
        public string PatIdPriority { get; set; }
        /// <summary>
        /// Not nullable, unlike the date below, so an omitted quantity reads as 0.
        /// </summary>
        [DataMember]
        public int RequestedQty { get; set; }
        [DataMember]
        public DateTime? ExpectedDeliveryDate { get; set; }
    }
}
