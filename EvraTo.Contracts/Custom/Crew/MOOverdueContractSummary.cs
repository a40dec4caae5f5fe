/*
 * Serializable set of nullable counts: an onboard count and three overdue tiers. A null count is
 * written as nil and stays distinct from 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOOverdueContractSummary
    {
        [DataMember]
        public int? OnboardCount { get; set; }
        [DataMember]
        public int? OneDayOverdueCount { get; set; }
        [DataMember]
        public int? WarningOverdueCount { get; set; }
        [DataMember]
        public int? CriticalOverdueCount { get; set; }
    }
}
