/*
 * Groups purchase ledger invoices by supplier and company name, giving the invoice count, the
 * currency, a total and a base total, and the last payment date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class PurchaseLedgerGroupInvoiceDetail
    {
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// NoOfInvoices is a non-nullable int and is 0 when unset, while the totals are nullable
        /// and can be null even when the count is nonzero.
        /// </summary>
        [DataMember]
        public int NoOfInvoices { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? TotalBaseAmount { get; set; }
        [DataMember]
        public DateTime? LastPaymentDate { get; set; }
    }
}
