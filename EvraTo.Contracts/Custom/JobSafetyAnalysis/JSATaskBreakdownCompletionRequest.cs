/*
 * Carries completion data for one task-breakdown row, found by JtdId; CompletionDate is nullable,
 * so it may arrive unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSATaskBreakdownCompletionRequest
    {
        [DataMember]
        public string JtdId { get; set; }
        [DataMember]
        public DateTime? CompletionDate { get; set; }
        [DataMember]
        public string CompletionRemark { get; set; }
    }
}
