/*
 * Returns one row of an order search: company and order number, title, status identifier with its
 * description, priority and type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntPurchSearchOrderRes
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string OrderStatusId { get; set; }
        [DataMember]
        public string OrderStatusDescription { get; set; }
        [DataMember]
        public string OrderPriority { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        /// <summary>
        /// Nullable, so rows without a recorded date can still be returned.
        /// </summary>
        [DataMember]
        public DateTime? OrderDate { get; set; }
    }
}
