/*
 * Describes a supplier's quote on a purchase order. It covers supplier and company ids, currency,
 * delivery, packaging and total costs, a discount, the ex-works location, country and days, the
 * port, validity and received dates, completeness, hazardous-goods and proforma flags, notes, a
 * reference and the order status. Every value-type member except IsB2bUser is nullable, so a
 * partly filled quote can be sent. A null cost means no figure was given, which differs from an
 * explicit 0.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing
{
    [DataContract]
    public class SupplierOrderQuoteDetail
    {
        [DataMember]
        public int? MaxExWorkDays { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        [DataMember]
        public decimal? DeliveryCost { get; set; }
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public string ExWorkCountryId { get; set; }
        [DataMember]
        public string ExWorkLocation { get; set; }
        [DataMember]
        public bool IsB2bUser { get; set; }
        [DataMember]
        public bool? IsCompleteQuote { get; set; }
        [DataMember]
        public bool? IsHazardousGoods { get; set; }
        [DataMember]
        public bool? IsProformaRequested { get; set; }
        /// <summary>
        /// Its_Id keeps its underscore on the wire, since data members default to the property
        /// name.
        /// </summary>
        [DataMember]
        public string Its_Id { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public decimal? PackagingCost { get; set; }
        [DataMember]
        public string PortCountryCode { get; set; }
        [DataMember]
        public DateTime? QuoteValidTillDate { get; set; }
        [DataMember]
        public string SparePartTypeId { get; set; }
        [DataMember]
        public string SupplierCompanyId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierOrderId { get; set; }
        [DataMember]
        public string SupplierOrderNotes { get; set; }
        [DataMember]
        public string SupplierOrderPortId { get; set; }
        [DataMember]
        public string SupplierOrderPortName { get; set; }
        /// <summary>
        /// Nullable, so a quote without a status arrives as null instead of the enum's zero value.
        /// </summary>
        [DataMember]
        public PurchaseOrderStatus? SupplierOrderStatus { get; set; }
        [DataMember]
        public string SupplierReference { get; set; }
        [DataMember]
        public decimal? TotalCost { get; set; }
    }
}
