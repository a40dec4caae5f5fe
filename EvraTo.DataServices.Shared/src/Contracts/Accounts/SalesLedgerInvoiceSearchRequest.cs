/*
 * Gathers the filters and fetch switches for a sales-ledger invoice search into a WCF data
 * contract whose DataMember properties DataContractSerializer carries by name. Fetch and grouping
 * switches are plain bools that default to false when the caller omits them. Dates, amounts and
 * IsAsAtDateAmount are nullable, so they can be left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class SalesLedgerInvoiceSearchRequest
    {
        [DataMember]
        public string AccountCode { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        [DataMember]
        public DateTime? AsAtDate { get; set; }

        [DataMember]
        public DateTime? FromEffectiveDate { get; set; }

        [DataMember]
        public SalesInvoiceStatusViewCategory StatusCategory { get; set; }

        [DataMember]
        public DateTime? ToEffectiveDate { get; set; }

        [DataMember]
        public string ReceiptBankAccount { get; set; }

        [DataMember]
        public string ReceiptCurrencyId { get; set; }

        [DataMember]
        public bool GroupByManagementOffice { get; set; }

        [DataMember]
        public string StatementGroupId { get; set; }

        [DataMember]
        public string CustomerId { get; set; }

        [DataMember]
        public bool FetchOnlyInvoices { get; set; }

        [DataMember]
        public string CurrencyId { get; set; }

        [DataMember]
        public bool FetchDescription { get; set; }

        [DataMember]
        public bool FetchManagementOffice { get; set; }

        [DataMember]
        public bool FetchOwner { get; set; }

        [DataMember]
        public bool IsFetchAccount { get; set; }

        [DataMember]
        public string FunctionalCurrency { get; set; }

        /// <summary>
        /// CustomerCurrList and AdditionalColumnList can both arrive null if the caller sends no
        /// list, so readers have to handle null as well as empty.
        /// </summary>
        [DataMember]
        public List<Lookup> CustomerCurrList { get; set; }

        [DataMember]
        public bool CoyIsTravelType { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string InvoiceCurrency { get; set; }

        /// <summary>
        /// InvTotalFrom and InvTotalTo are independent nullable bounds. The contract requires
        /// neither one, nor that From be at most To.
        /// </summary>
        [DataMember]
        public decimal? InvTotalFrom { get; set; }

        [DataMember]
        public decimal? InvTotalTo { get; set; }

        [DataMember]
        public bool FetchEffectiveClient { get; set; }

        [DataMember]
        public List<EntLedgerAdditionalColumnsEnum> AdditionalColumnList { get; set; }

        [DataMember]
        public bool IsOnlyForReport { get; set; }

        [DataMember]
        public string InhApType { get; set; }

        /// <summary>
        /// Null here stays distinct from false, giving three states.
        /// </summary>
        [DataMember]
        public bool? IsAsAtDateAmount { get; set; }

    }
}
