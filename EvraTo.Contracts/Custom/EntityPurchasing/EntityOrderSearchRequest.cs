/*
 * Carries order search criteria as a data contract: a nullable order-date range and several string
 * filters.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderSearchRequest
    {
        /// <summary>
        /// Both bounds are nullable, so either end of the range can be left open. Nothing here
        /// checks that FromOrderDate is not after ToOrderDate.
        /// </summary>
        [DataMember]
        public DateTime? FromOrderDate { get; set; }
        [DataMember]
        public DateTime? ToOrderDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
    }
}
