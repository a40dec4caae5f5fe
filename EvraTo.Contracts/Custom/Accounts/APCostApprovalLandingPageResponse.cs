/*
 * Summary row for one accounting company: an identifier, a description and invoice counts in
 * several states.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class APCostApprovalLandingPageResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Counts are plain ints, so an unset count reads as 0 and cannot be told apart from a true
        /// zero; nothing here checks that the parts add up to TotalInvoices.
        /// </summary>
        [DataMember]
        public int TotalInvoices { get; set; }
        [DataMember]
        public int TotalPendingInvoices { get; set; }
        [DataMember]
        public int TotalDisputedInvoices { get; set; }
        [DataMember]
        public int TotalAwaitingApprovalInvoices { get; set; }
        [DataMember]
        public int TotalGroupInvoices { get; set; }
        [DataMember]
        public int ThreeMonthsOlderInvoiceCount { get; set; }
        [DataMember]
        public int DraftInvoiceCount { get; set; }
    }
}
