/*
 * Carries seven job safety analysis counts as a data contract: open, pending office approval,
 * reduced risk, reopened and three residual risk levels. Every count is a non-nullable int, so a
 * member missing from the message reads as 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class JobSafetyAnalysisCountResponse
    {
        [DataMember]
        public int OpenCount { get; set; }
        [DataMember]
        public int PendingOfficeApprovalCount { get; set; }
        [DataMember]
        public int ReducedRiskCount { get; set; }
        [DataMember]
        public int ReopenedCount { get; set; }
        [DataMember]
        public int ResidualRiskHighCount { get; set; }
        [DataMember]
        public int ResidualRiskSignificantCount { get; set; }
        [DataMember]
        public int ResidualRiskVeryHighCount { get; set; }
    }
}
