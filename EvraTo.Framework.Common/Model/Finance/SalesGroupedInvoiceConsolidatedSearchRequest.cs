/*
 * Filter set for the grouped sales invoice listing: company, currency, customer, invoice amount
 * range, invoice number, receipt bank and currency, status category, account code, customer type,
 * statement group and date range. All reference and nullable members can be absent, so a consumer
 * has to treat null as not supplied for each one separately.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesGroupedInvoiceConsolidatedSearchRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? AsAtDate { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// List of shared Lookup items, null unless sent.
        /// </summary>
        [DataMember]
        public List<Lookup> CustomerCurrList { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        /// <summary>
        /// InvAmountFrom and InvAmountTo are separately nullable, and nothing here checks that From
        /// does not exceed To.
        /// </summary>
        [DataMember]
        public decimal? InvAmountFrom { get; set; }
        [DataMember]
        public decimal? InvAmountTo { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string ReceiptBankAccount { get; set; }
        [DataMember]
        public string ReceiptCurrencyId { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted StatusCategory arrives as SalesInvoiceStatusViewCategory
        /// value 0, unlike the nullable StatusCategory in SalesInvoiceConsolidatedSearchRequest.
        /// </summary>
        [DataMember]
        public SalesInvoiceStatusViewCategory StatusCategory { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string FunctionalCurrency { get; set; }
        [DataMember]
        public string StatementGroupId { get; set; }
        /// <summary>
        /// Reads false when omitted.
        /// </summary>
        [DataMember]
        public bool CoyIsTravelType { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        /// <summary>
        /// A string, not a boolean, despite the GroupBy prefix.
        /// </summary>
        [DataMember]
        public string GroupByManagementOffice { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string ChartDetailAccountNo { get; set; }
    }
}
