/*
 * Filters for the consolidated sales invoice listing: company, parent-child company id, account
 * code, receipt bank and currency, an as-at date and a from/to date range.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesInvoiceConsolidatedSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Nullable here, so a request can leave StatusCategory out and it arrives as null rather
        /// than value 0.
        /// </summary>
        [DataMember]
        public SalesInvoiceStatusViewCategory? StatusCategory { get; set; }
        [DataMember]
        public string ParentChildCoyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public DateTime? AsAtDate { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string ReceiptBankAccount { get; set; }
        [DataMember]
        public string ReceiptCurrencyId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}
