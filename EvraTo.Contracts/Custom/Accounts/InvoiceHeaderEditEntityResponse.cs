/*
 * Serializable editable view of an invoice header together with its detail lines. It holds the
 * supplier invoice number, company and CmpId ids and names, dates, totals in several currencies,
 * journal, vessel, voyage, port and project fields, and status. Detail lines travel in
 * InvoiceDetail as InvoiceDetailEditEntityResponse items, DeletedInvoiceDetails is a separate list
 * of DeletedInvoiceDetails items, and OcrRecoveryToConsumeDetails carries recovery items alongside
 * them. All three lists are null unless the sender fills them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceHeaderEditEntityResponse
    {
        [DataMember]
        public string InhSupInv { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<InvoiceDetailEditEntityResponse> InvoiceDetail { get; set; }
        [DataMember]
        public string InhKidNumber { get; set; }
        [DataMember]
        public string InhText { get; set; }
        /// <summary>
        /// Attribute is a nullable int; the only member of InvoiceHeaderAttribute has value 0, but
        /// nothing here links the two.
        /// </summary>
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryToConsumeDetails> OcrRecoveryToConsumeDetails { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public bool IsNewDocumentAttached { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string CmtId { get; set; }
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string CoyCurr { get; set; }
        [DataMember]
        public string CoyLocalCurr { get; set; }
        [DataMember]
        public string AccId { get; set; }
        /// <summary>
        /// CopCreditDays is a string and CrDays a nullable int, two separate members with no
        /// conversion between them here.
        /// </summary>
        [DataMember]
        public string CopCreditDays { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// InhStatus is a short here, while InvoiceHeaderDetailsResponse uses an int for its
        /// status, so a value passed between them must fit in 16 bits.
        /// </summary>
        [DataMember]
        public short InhStatus { get; set; }
        [DataMember]
        public string InhIndid { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepName { get; set; }
        [DataMember]
        public string InhJournalType { get; set; }
        [DataMember]
        public string InhVessel { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string AtcCode { get; set; }
        [DataMember]
        public string AtcId { get; set; }
        [DataMember]
        public string InhAgentaccount { get; set; }
        [DataMember]
        public string SupInvoicingMethodId { get; set; }
        [DataMember]
        public string InvoiceDocEttId { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        /// <summary>
        /// The three dates are nullable and are null when not sent.
        /// </summary>
        [DataMember]
        public DateTime? InhDateSupInv { get; set; }
        [DataMember]
        public DateTime? InhDateSupPay { get; set; }
        [DataMember]
        public DateTime? InhDateRec { get; set; }
        /// <summary>
        /// Every total is a nullable decimal. NetValue and InhDiscountAmount are separate members,
        /// and nothing here derives one total from another.
        /// </summary>
        [DataMember]
        public decimal? InhTotalCurr { get; set; }
        [DataMember]
        public decimal? InhTotalBase { get; set; }
        [DataMember]
        public decimal? InhTotalUsd { get; set; }
        [DataMember]
        public decimal? InhTotalEuro { get; set; }
        [DataMember]
        public decimal? InhTotalLocal { get; set; }
        /// <summary>
        /// Nullable here, unlike the plain bool of the same name in InvoiceForApproval.
        /// </summary>
        [DataMember]
        public bool? InhStartedAsCommitment { get; set; }
        [DataMember]
        public decimal? NetValue { get; set; }
        [DataMember]
        public decimal? InhDiscountAmount { get; set; }
        [DataMember]
        public List<DeletedInvoiceDetails> DeletedInvoiceDetails { get; set; }
        [DataMember]
        public string InvoiceType { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public int? CrDays { get; set; }
    }
}
