/*
 * Returns one order row from a management transfer search as a data contract. The stage, priority,
 * type and status fields are nullable enums from the shared purchasing enumerations, so a row may
 * leave any of them unset. Enums serialize by member name, so renaming an enum member changes the
 * data written for these fields.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class ManagementTransferSearchResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public PurchaseOrderStage? OrderStage { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public DateTime? RequisitionDate { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public string AccountCodeId { get; set; }
        [DataMember]
        public string AccountCodeDescription { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        /// <summary>
        /// Both amounts are decimal?, so a missing value stays null instead of becoming 0, while
        /// InvoiceCount is a plain int that reads 0 when unset.
        /// </summary>
        [DataMember]
        public decimal? OrderAmount { get; set; }
        [DataMember]
        public decimal? OrderAmountBalance { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
    }
}
