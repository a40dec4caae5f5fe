/*
 * Summarises one supplier's grouped purchase ledger invoices: supplier name and id, invoice count,
 * currency, last payment date, and total amounts as given and in base currency.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesPurchaseLedgerGroupedInvConsDetailResponse
    {
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public DateTime? LastPaymentDate { get; set; }
        /// <summary>
        /// NoOfInvoices is a plain int that reads as 0 when missing, while the two totals are
        /// nullable decimals.
        /// </summary>
        [DataMember]
        public int NoOfInvoices { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? TotalBaseAmount { get; set; }
    }
}
