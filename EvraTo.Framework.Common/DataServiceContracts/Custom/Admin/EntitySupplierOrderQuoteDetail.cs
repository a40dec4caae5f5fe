/*
 * A serializable data contract describing one supplier's quote on an order. It covers supplier and
 * status ids, delivery country and location, costs, discount, validity date and quote flags.
 * Nearly every value-type member is nullable, so a partly filled quote serializes with nil for the
 * missing values rather than zeros.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Admin
{
    [DataContract]
    public class EntitySupplierOrderQuoteDetail
    {
        /// <summary>
        /// This is nullable, so an unknown day count is sent as nil, not 0.
        /// </summary>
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
        /// <summary>
        /// This is a nullable decimal, so no discount (nil) stays distinct from a zero percent
        /// discount.
        /// </summary>
        [DataMember]
        public decimal? DiscountPercent { get; set; }
        [DataMember]
        public string ExWorkCountryId { get; set; }
        [DataMember]
        public string ExWorkLocation { get; set; }
        /// <summary>
        /// The three flags are nullable bools, so each can be true, false or unset.
        /// </summary>
        [DataMember]
        public bool? IsCompleteQuote { get; set; }
        [DataMember]
        public bool? IsHazardousGoods { get; set; }
        [DataMember]
        public bool? IsProformaRequested { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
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
        public string SupplierOrderStatusDescription { get; set; }
        [DataMember]
        public string SupplierOrderStatusId { get; set; }
        [DataMember]
        public string SupplierReference { get; set; }
        /// <summary>
        /// This is a nullable decimal, kept apart from DeliveryCost and DiscountPercent.
        /// </summary>
        [DataMember]
        public decimal? TotalCost { get; set; }
    }
}
