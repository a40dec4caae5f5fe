/*
 * One purchase order row for accruals: order identity and company, status, type and priority
 * enums, currency, balances in order and base currency, order amount, key dates, supplier name,
 * invoice count and whether the account came from the chart.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityAccrualOrderDetail
    {
        [DataMember]
        public bool IsAccountFromChart { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// OrderStatus and OrderType are non-nullable enums, so an unset value becomes the enum's
        /// zero value, while OrderPriority is nullable and may be absent.
        /// </summary>
        [DataMember]
        public EntityPurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public EntityPurchaseOrderType OrderType { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public decimal? OrderBalanceAmount { get; set; }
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
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public EntityPurchaseOrderPriority? OrderPriority { get; set; }
    }
}
