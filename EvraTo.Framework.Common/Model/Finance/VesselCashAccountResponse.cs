/*
 * Describes one vessel cash account row: header id, vessel, month and year text, account and
 * payroll status, opening and closing balances, currencies, last transaction and replication
 * dates, voucher, approval status and approver, accounting company, and account type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class VesselCashAccountResponse
    {
        [DataMember]
        public string AccountHeaderId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string MonthDesc { get; set; }
        [DataMember]
        public string YearDesc { get; set; }
        [DataMember]
        public string AccountStatus { get; set; }
        [DataMember]
        public string PayrollStatus { get; set; }
        /// <summary>
        /// Both balances are nullable decimals, so null means no balance was supplied, distinct
        /// from zero.
        /// </summary>
        [DataMember]
        public decimal? OpeningBalance { get; set; }
        [DataMember]
        public decimal? ClosingBalance { get; set; }
        /// <summary>
        /// A single string rather than a list type, so any split into separate currencies falls to
        /// the reader.
        /// </summary>
        [DataMember]
        public string CurrencyList { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public DateTime? LastTransactionDate { get; set; }
        [DataMember]
        public DateTime? LastReplicationDate { get; set; }
        [DataMember]
        public string CurrencyDescription { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string ApprovalStatusId { get; set; }
        [DataMember]
        public string ApprovalStatusDesc { get; set; }
        [DataMember]
        public string AccountApprovedBy { get; set; }
        [DataMember]
        public DateTime? AccountApprovedOn { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string AccountTypeDesc { get; set; }
    }
}
