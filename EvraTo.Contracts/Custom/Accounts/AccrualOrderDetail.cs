/*
 * Describes one purchase order for accrual purposes as a serializable data contract. It holds
 * identifiers, supplier, currency, status, type and priority values from the shared purchasing
 * enumerations, balances, amount, invoice count and the order's dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccrualOrderDetail
    {
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public bool IsAccountFromChart { get; set; }
        /// <summary>
        /// The global:: qualifier starts the lookup at the root namespace, so the type cannot bind
        /// to a like-named namespace nested under EvraTo.Contracts. The enum is nullable, so an
        /// order can carry no status.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType? OrderType { get; set; }
        [DataMember]
        public decimal? OrderBalanceAmount { get; set; }
        /// <summary>
        /// Set independently of OrderBalanceAmount; nothing in this type derives one from the
        /// other.
        /// </summary>
        [DataMember]
        public decimal? OrderBalanceAmountBaseCurrency { get; set; }
        [DataMember]
        public decimal? OrderAmount { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public DateTime? OrderDateReceived { get; set; }
        [DataMember]
        public DateTime? OrderDateSupplierDelivered { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when no value was sent.
        /// </summary>
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority? OrderPriority { get; set; }
        [DataMember]
        public DateTime? OrderDateExpectDelivery { get; set; }
    }
}
