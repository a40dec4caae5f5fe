/*
 * Carries the details for an unallocated cash invoice: accounting company, account, currency,
 * amount, invoice date, customer ids and name, and whether a file is attached.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class UnallocatedCashInvoiceRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// Amount and InvoiceDate are nullable, so a request may arrive without either set.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        /// <summary>
        /// FileAttached is a plain bool, so it reads as false when it is not sent.
        /// </summary>
        [DataMember]
        public bool FileAttached { get; set; }
    }
}
