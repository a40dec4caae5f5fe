/*
 * Carries one accounting company's counts of records per status, from draft and awaiting approval
 * through open, partially delivered, ready for processing and sent, with the company's id and
 * name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesQuoteOrderStatusCountResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public int ApprovedCount { get; set; }
        /// <summary>
        /// The wire name is AwaitApproCount, unlike AwaitingApprovalCount in the invoice status
        /// variant, so the two shapes do not map onto each other by name.
        /// </summary>
        [DataMember]
        public int AwaitApproCount { get; set; }
        [DataMember]
        public int DraftCount { get; set; }
        [DataMember]
        public int OpenCount { get; set; }
        [DataMember]
        public int PartiallyDeliveredCount { get; set; }
        [DataMember]
        public int ReadyProcessingCount { get; set; }
        [DataMember]
        public int SentCount { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
    }
}
