/*
 * Describes a purchase order as it is compared against invoices. It holds the vessel and
 * accounting company, order number, status, type and stage, supplier and contact email, amounts
 * with their USD values, and the balance. It also records which of taxes 2 to 4 apply with their
 * names and amounts, delivery and goods-received dates, port and country, and flags for wrong
 * items and proforma requests. PrevOrderStatus holds a second status value beside OrderStatus.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ComparatorOrderDetail
    {
       [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string AccountingCompanyIdentifier { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        /// <summary>
        /// OrderStatus and PrevOrderStatus are nullable enums. OrderType and OrderStage are not, so
        /// they take the enum's zero value when absent.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus? OrderStatus { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? OrderAmount { get; set; }
        [DataMember]
        public decimal?  MaterialsServicesAmount { get; set; }
        [DataMember]
        public decimal?  FreightAmount { get; set; }
        [DataMember]
        public bool IsTax2Applicable { get; set; }
        [DataMember]
        public string Tax2Name { get; set; }
        [DataMember]
        public bool IsTax3Applicable { get; set; }
        [DataMember]
        public string Tax3Name { get; set; }
        [DataMember]
        public bool IsTax4Applicable { get; set; }
        [DataMember]
        public string Tax4Name { get; set; }
        [DataMember]
        public PurchaseOrderType OrderType { get; set; }
        [DataMember]
        public decimal? TotalAmountInUSD { get; set; }
        [DataMember]
        public decimal? FreightInUSD { get; set; }
        [DataMember]
        public decimal? BalanceAmount { get; set; }
        [DataMember]
        public PurchaseOrderStage OrderStage { get; set; }
        /// <summary>
        /// The Tax2 to Tax4 amounts are non-nullable and default to zero, so an unset tax reads as
        /// zero, not as missing. The IsTaxNApplicable flags above say whether each tax applies.
        /// </summary>
        [DataMember]
        public decimal Tax2 { get; set; }
        [DataMember]
        public decimal Tax3 { get; set; }
        [DataMember]
        public decimal Tax4 { get; set; }
        [DataMember]
        public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember]
        public string PrimaryEmail { get; set; }
        [DataMember]
        public DateTime? GoodsReceivedDate { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public bool IsIncorrectItemReceived { get; set; }
        [DataMember]
        public decimal? PackagingAmount { get; set; }
        [DataMember]
        public decimal? PackagingInUSD { get; set; }
        [DataMember]
        public bool IsProformaRequested { get; set; }
        [DataMember]
        public PurchaseOrderStatus? PrevOrderStatus { get; set; }
    }
}
