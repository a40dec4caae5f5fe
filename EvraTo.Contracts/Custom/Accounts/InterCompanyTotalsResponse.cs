/*
 * Serializable totals row holding payable and receivable amounts for an accounted and an
 * unaccounted company side, with company ids and names, currency, aux code and an optional invoice
 * status.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InterCompanyTotalsResponse
    {
        /// <summary>
        /// Payables come in posted and unposted forms, but receivables only in posted form on each
        /// side. Every total is nullable, so a missing total is null rather than zero.
        /// </summary>
        [DataMember]
        public decimal? AccountedCompanyAccPayablePosted { get; set; }
        [DataMember]
        public decimal? AccountedCompanyAccPayableUnposted { get; set; }
        [DataMember]
        public decimal? AccountedCompanyAccRecivablePosted { get; set; }
        [DataMember]
        public decimal? UnaccountedCompanyAccPayablePosted { get; set; }
        [DataMember]
        public decimal? UnaccountedCompanyAccPayableUnposted { get; set; }
        [DataMember]
        public decimal? UnaccountedCompanyAccRecivablePosted { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int? InvoiceStatus { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
    }
}
