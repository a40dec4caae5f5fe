/*
 * Row for one accounting company with pending invoice counts split four ways: accounts, crew, QA
 * and technical.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class APPendingInvCountDeptwiseLandingPageResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// The four counts are plain ints defaulting to 0 and no total member exists, so a caller
        /// adds them itself, e.g. 2 + 1 + 0 + 3 gives 6.
        /// </summary>
        [DataMember]
        public int TotalPendingInvoiceAccounts { get; set; }
        [DataMember]
        public int TotalPendingInvoiceCrew { get; set; }
        [DataMember]
        public int TotalPendingInvoicesQA { get; set; }
        [DataMember]
        public int TotalPendingInvoicesTechnical { get; set; }
    }
}
