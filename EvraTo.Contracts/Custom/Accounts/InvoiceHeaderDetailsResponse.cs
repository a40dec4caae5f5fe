/*
 * Serializable invoice header summary holding voucher, company id and name, origin, invoice and
 * payment dates, currency, total and functional total, source id and status.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceHeaderDetailsResponse
    {
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string InvoiceOrigin { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public DateTime? InvoicePaymentDate { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public decimal? InvoiceTotalAmount { get; set; }
        [DataMember]
        public decimal? InvoiceFunctionalTotalAmount { get; set; }
        [DataMember]
        public string InvoiceSourceId { get; set; }
        /// <summary>
        /// InvoiceStatus is a raw int rather than the InvoiceStatus enum, so callers cast it to get
        /// the enum, and an unset value reads as 0.
        /// </summary>
        [DataMember]
        public int InvoiceStatus { get; set; }
    }
}
