/*
 * Describes one order row on the purchasing landing page. It holds the accounting company,
 * requisition and order dates, identifiers paired with their descriptions, the supplier, the
 * receiver and an amount. Property names are the serialized names, so renaming any of them changes
 * what clients send and receive.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityPurchasingLandingOrderResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        /// <summary>
        /// Every date here is nullable, so an order that has not reached a stage can leave that
        /// date null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public DateTime? PurchaseOrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        /// <summary>
        /// Identifiers and descriptions come in pairs, such as AccountCodeId with
        /// AccountCodeDescription, EosId with StageDescription and PsoId with StatusDescription.
        /// Each member is set separately, so readers should not assume that one being present
        /// implies the other is.
        /// </summary>
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PatIdOrderType { get; set; }
        [DataMember]
        public string OrderTypeDescription { get; set; }
        [DataMember]
        public string PatIdOrderPriority { get; set; }
        [DataMember]
        public string OrderPriorityDescription { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public DateTime? ConfiremedDate { get; set; }
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public string OrderReceiver { get; set; }
        [DataMember]
        public string OrderReceiverTypeId { get; set; }
        /// <summary>
        /// Nullable decimal, so null means no amount was supplied, which is distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? OrderAmountInUSD { get; set; }
        [DataMember]
        public string SpoName { get; set; }
    }
}
