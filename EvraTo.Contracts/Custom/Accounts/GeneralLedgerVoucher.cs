/*
 * Represents a general ledger voucher as a header with a list of detail lines. The header holds
 * number, status, type, company, vessel and chart keys, rejection and validation text, link and
 * import fields, and flags for child, prepayment, suspense recovery and reverse suspense recovery
 * vouchers and first approval.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GeneralLedgerVoucher
    {
        [DataMember]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// Status and VoucherType use shared enums, so an unset member holds the enum's zero value.
        /// </summary>
        [DataMember]
        public GLVoucherStatus Status { get; set; }
        [DataMember]
        public string ValidationMessage { get; set; }
        [DataMember]
        public bool IsChildVoucher { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Null until set, so code that reads Details should handle null as well as an empty list.
        /// </summary>
        [DataMember]
        public List<GeneralLedgerVoucherDetail> Details { get; set; }
        [DataMember]
        public bool IsOpen { get; set; }
        [DataMember]
        public string PayrunNumber { get; set; }
        [DataMember]
        public JournalType VoucherType { get; set; }
        [DataMember]
        public string CoyIdInterVessel { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WELNERENVesselName { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string RejectionReason { get; set; }
        [DataMember]
        public string UserIDForImport { get; set; }
        [DataMember]
        public string CopiedFromVoucher { get; set; }
        [DataMember]
        public string PrepaymentAccId { get; set; }
        [DataMember]
        public string MapGLtId { get; set; }
        /// <summary>
        /// Each flag is an independent bool; the class does not stop more than one being true at
        /// once.
        /// </summary>
        [DataMember]
        public bool IsFirstApproval { get; set; }
        [DataMember]
        public bool IsPrepaymentVoucher { get; set; }
        [DataMember]
        public bool IsSuspenseRecoveryVoucher { get; set; }
        [DataMember]
        public bool IsReverseSuspenseRecoveryVoucher { get; set; }
    }
}
