/*
 * Serializable preview of one allotment. It combines account flags, bank details, an amount,
 * status and rejection codes with their descriptions, and approval and update audit fields. Status
 * and rejection reason are each sent twice, once as a nullable int code and once as text.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAllotmentPreview
    {
        [DataMember]
        public string AllotmentId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool? IsExpenseAccount { get; set; }
        [DataMember]
        public string AccountNumber { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public bool? IsSalaryAccount { get; set; }
        [DataMember]
        public string AlloteeName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? DeductionPriority { get; set; }
        /// <summary>
        /// A float rather than a decimal, so it holds binary floating-point values. Its currency is
        /// given separately in AmountCurrency.
        /// </summary>
        [DataMember]
        public float? Amount { get; set; }
        [DataMember]
        public string BankShortCode { get; set; }
        [DataMember]
        public string BankBranch { get; set; }
        [DataMember]
        public string BankPostalCode { get; set; }
        [DataMember]
        public string BankAddress { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public int? NoOfAttachments { get; set; }
        /// <summary>
        /// Nullable numeric codes that go with the text in AllotmentStatusDesc and
        /// RejectionReasonDesc.
        /// </summary>
        [DataMember]
        public int? AllotmentStatus { get; set; }
        [DataMember]
        public string AllotmentStatusDesc { get; set; }
        [DataMember]
        public int? RejectionReason { get; set; }
        [DataMember]
        public string RejectionReasonDesc { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        /// <summary>
        /// ApprovedBy/ApprovedOn and AmountApprovedBy/AmountApprovedOn are separate pairs, so the
        /// record and its amount can carry different approvers and times.
        /// </summary>
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string AmountApprovedBy { get; set; }
        [DataMember]
        public DateTime? AmountApprovedOn { get; set; }
        [DataMember]
        public string AmountCurrency { get; set; }
        /// <summary>
        /// Plain bools, so unset flags are sent as false.
        /// </summary>
        [DataMember]
        public bool IsFixedAllotment { get; set; }
        [DataMember]
        public bool IsLocked { get; set; }
    }
}
