/*
 * Bundles the filter values and fetch switches for a purchase-ledger invoice search into a WCF
 * data contract, with each property a DataMember that DataContractSerializer carries by name.
 * Nullable dates and amounts let a caller leave any bound unset, and the bool switches default to
 * false when not sent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PurchaseLedgerInvoiceSearchRequest
    {
        [DataMember]
        public UserMenuItem MenuItem { get; set; }

        [DataMember]
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// FromEffectiveDate/ToEffectiveDate, InvoiceFromDate/InvoiceToDate and
        /// InvTotalFrom/InvTotalTo are separate nullable values. The contract itself does not tie a
        /// From to its To, so either may be set alone.
        /// </summary>
        [DataMember]
        public DateTime? FromEffectiveDate { get; set; }

        [DataMember]
        public DateTime? ToEffectiveDate { get; set; }

        [DataMember]
        public InvoiceStatusViewCategory StatusCategory { get; set; }

        [DataMember]
        public DateTime? AsAtDate { get; set; }

        [DataMember]
        public bool IsFetchAccount { get; set; }

        [DataMember]
        public bool IsFetchPort { get; set; }

        [DataMember]
        public bool IsFetchVoyageNo { get; set; }

        [DataMember]
        public bool IsFetchInvoiceText { get; set; }

        [DataMember]
        public bool IsForEntityAccountingCompany { get; set; }

        [DataMember]
        public bool IsAgentView { get; set; }

        [DataMember]
        public bool IsForAdvances { get; set; }

        [DataMember]
        public AgentInvoiceStatusViewCategory AgentStatusCategory { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string FromAccountCode { get; set; }

        [DataMember]
        public string ToAccountCode { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string InvoiceCurrency { get; set; }

        [DataMember]
        public decimal? InvTotalFrom { get; set; }

        [DataMember]
        public decimal? InvTotalTo { get; set; }

        [DataMember]
        public DateTime? InvoiceFromDate { get; set; }

        [DataMember]
        public DateTime? InvoiceToDate { get; set; }

        [DataMember]
        public DateTime? InvPayDueDate { get; set; }

        [DataMember]
        public string CompanyId { get; set; }

        /// <summary>
        /// Can arrive null as well as empty, since the serializer leaves an omitted list unset, so
        /// code reading it has to handle both.
        /// </summary>
        [DataMember]
        public List<EntLedgerAdditionalColumnsEnum> AdditionalColumnList { get; set; }

        [DataMember]
        public bool IsApprovedDate { get; set; }

        [DataMember]
        public bool IsMgmtOffice { get; set; }

        [DataMember]
        public string TypeIdentifier { get; set; }

        [DataMember]
        public bool IsCrewLedgerView { get; set; }

        /// <summary>
        /// Three-state: true, false, or null when the caller leaves it unset, unlike the plain bool
        /// switches above.
        /// </summary>
        [DataMember]
        public bool? IsAsAtDateAmount { get; set; }

        [DataMember]
        public string CoyCur { get; set; }
    }
}
