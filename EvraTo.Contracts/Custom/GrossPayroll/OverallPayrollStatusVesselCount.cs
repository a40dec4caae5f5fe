/*
 * Carries per-status vessel counts and an off-signer crew count as plain int members of a data
 * contract. Each is serialized under its property name and is 0 when unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class OverallPayrollStatusVesselCount
    {
        [DataMember]
        public int AwaitingReviewInOfficeCount { get; set; }
        [DataMember]
        public int OnBoardTransPendingFromVesselCount { get; set; }
        [DataMember]
        public int PartialProcessedCount { get; set; }
        [DataMember]
        public int PaySlipGeneratedCount { get; set; }
        [DataMember]
        public int PayrollPeriodClosedCount { get; set; }
        [DataMember]
        public int PayrollProcessingInProgressCount { get; set; }
        [DataMember]
        public int PayrollProcesssedReviewPendingCount { get; set; }
        [DataMember]
        public int ReadyToGeneratePaySlipCount { get; set; }
        /// <summary>
        /// TotalVesselCount is a separate value; nothing here sums the status counts into it.
        /// </summary>
        [DataMember]
        public int TotalVesselCount { get; set; }
        [DataMember]
        public int TotalOffsignerCrewCount { get; set; }
    }
}
