/*
 * Serializable order summary with a number, company id, nullable quantity and expected date, and
 * non-nullable purchasing status and priority enums.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingOrderDetailResponse
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// Non-nullable enum, so an absent value reads back as the enum's zero member rather than
        /// null.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatusShortCode { get; set; }
        [DataMember]
        public int? OrderQuanity { get; set; }
        [DataMember]
        public DateTime? ExpectedDelieveryDate { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority OrderPriority { get; set; }
    }
}
