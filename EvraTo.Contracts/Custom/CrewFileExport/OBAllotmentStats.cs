/*
 * Counts OB allotments by state: total, pending, awaiting approval, submitted to office, closed,
 * not submitted and submitted. Each is a plain int, and nothing here requires the state counts to
 * add up to TotalCount.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewFileExport
{
    [DataContract]
    public class OBAllotmentStats
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int PendingCount { get; set; }
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
        [DataMember]
        public int SubmittedToOfficeCount { get; set; }
        [DataMember]
        public int ClosedCount { get; set; }
        [DataMember]
        public int NotSubmittedCount { get; set; }
        [DataMember]
        public int SubmittedCount { get; set; }
    }
}
