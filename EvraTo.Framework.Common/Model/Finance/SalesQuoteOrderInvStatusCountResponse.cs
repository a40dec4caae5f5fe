/*
 * Carries one accounting company's counts of records per status (approved, awaiting approval,
 * draft, issued, rejected) with the company's id and name, each property going on the wire under
 * its own name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesQuoteOrderInvStatusCountResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Each count is a plain int, so a count missing from the data reads as 0, not as absent.
        /// </summary>
        [DataMember]
        public int ApprovedCount { get; set; }
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
        [DataMember]
        public int DraftCount { get; set; }
        [DataMember]
        public int IssuedCount { get; set; }
        [DataMember]
        public int RejectedCount { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
    }
}
