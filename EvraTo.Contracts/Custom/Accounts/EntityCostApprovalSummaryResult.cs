/*
 * Invoice counts for cost approval, per accounting company: awaiting, disputed, non-coded, total,
 * older than three months, pending accounts and crew, comparator totals and unmatched.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntityCostApprovalSummaryResult
    {
        /// <summary>
        /// Every count is a non-nullable int, so a count the sender does not fill in reads as zero.
        /// </summary>
        [DataMember]
        public int AwaitingInvoiceCount { get; set; }
        [DataMember]
        public int DisputeInvoiceCount { get; set; }
        [DataMember]
        public int NonCodedAcountCount { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public int ThreeMonthsOlderInvoiceCount { get; set; }
        [DataMember]
        public int PendingAccountsCount { get; set; }
        [DataMember]
        public int PendingCrewCount { get; set; }
        [DataMember]
        public int ComparatorTotalCount { get; set; }
        [DataMember]
        public int ComparatorDisputedCount { get; set; }
        [DataMember]
        public int UnmactedInvoiceCount { get; set; }
    }
}
