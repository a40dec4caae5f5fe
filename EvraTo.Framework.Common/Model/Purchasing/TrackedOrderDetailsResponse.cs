/*
 * Describes a tracked order: its priority, expected delivery and confirmation dates, accounting
 * company id, order number, title, status and tracking comment.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class TrackedOrderDetailsResponse
    {
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public DateTime? DateExpectDelivery { get; set; }
        [DataMember]
        public DateTime? DateConfirmed { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        /// <summary>
        /// OrderStatus is not nullable, unlike OrderPriority, so an unset status serializes as its
        /// type's default value.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string TrackComment { get; set; }
    }
}
