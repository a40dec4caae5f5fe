/*
 * Holds the counts of general ledger vouchers awaiting approval, in draft and rejected. Each count
 * defaults to zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GLVoucherCountDetail
    {
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
        [DataMember]
        public int DraftCount { get; set; }
        [DataMember]
        public int RejectedCount { get; set; }
    }
}
