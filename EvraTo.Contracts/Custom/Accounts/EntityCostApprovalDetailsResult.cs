/*
 * One invoice row for cost approval: company, department and supplier, invoice identity, dates,
 * amounts and currency, approval status, authorisation levels, voyage and port, project code,
 * recovery flags and document links.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityCostApprovalDetailsResult
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        /// <summary>
        /// The global:: qualified name resolves InvoiceStatus to the shared Accounts enumeration
        /// even if another type named InvoiceStatus is in scope.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus InvoiceHeaderStatus { get; set; }
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string InvoiceText { get; set; }
        /// <summary>
        /// InvoiceDueDate, InvoiceDate and CreatedOn are all nullable, so any of them may be null.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDueDate { get; set; }
        [DataMember]
        public string MaxAccountNumber { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public string InvoiceSource { get; set; }
        [DataMember]
        public string InvoiceVessel { get; set; }
        /// <summary>
        /// A second invoice header id held beside InvoiceHeaderId; it is null when not set.
        /// </summary>
        [DataMember]
        public string ParentInvoiceHeaderId { get; set; }
        [DataMember]
        public string InvoiceApprovalStatusCode { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string JournalTypeShortDescription { get; set; }
        /// <summary>
        /// InvoiceAuthorisationLevel and AuthLevelRequired are both nullable ints, so either level
        /// may be absent rather than zero.
        /// </summary>
        [DataMember]
        public int? InvoiceAuthorisationLevel { get; set; }
        [DataMember]
        public string MatchingInvoiceId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string Order { get; set; }
        [DataMember]
        public string RollbackReason { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string PortNumber { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string AccountsSourceSubType { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string InvoiceApprovalDescription { get; set; }
        [DataMember]
        public int? AuthLevelRequired { get; set; }
        /// <summary>
        /// Nullable bools, so each recovery flag can be true, false or null.
        /// </summary>
        [DataMember]
        public bool? IsInvoiceLineConsumingRecovery { get; set; }
        [DataMember]
        public bool? IsSeafarerRecoveryLinkedAndNotConsumed { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectCodeDesc { get; set; }
        /// <summary>
        /// DetailsCount, the two amounts, ApprovalStatus, Attribute and the last two flags are
        /// non-nullable, so unset values arrive as zero, false or the enum's zero value.
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }
        /// <summary>
        /// InvoiceAmount and InvoiceAmountUSD are separate non-nullable decimals, and this class
        /// does not derive one from the other.
        /// </summary>
        [DataMember]
        public decimal InvoiceAmount { get; set; }
        [DataMember]
        public decimal InvoiceAmountUSD { get; set; }
        /// <summary>
        /// Uses the InvoiceApprovalStatus enum, while InvoiceApprovalStatusCode and
        /// InvoiceApprovalDescription carry approval state as text.
        /// </summary>
        [DataMember]
        public InvoiceApprovalStatus ApprovalStatus { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public bool IsCreditNoteHasMapping { get; set; }
        [DataMember]
        public bool InhStartedAsCommitment { get; set; }
    }
}
