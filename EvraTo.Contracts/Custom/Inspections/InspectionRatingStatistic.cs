/*
 * Data contract of three plain int counters. Each defaults to 0 when omitted, so zero and not sent
 * cannot be told apart.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingStatistic
    {
        [DataMember]
        public int FindingsDueCount { get; set; }
        [DataMember]
        public int FindingsOverDueCount { get; set; }
        [DataMember]
        public int FindingsWithPendingTechnicalDefectCount { get; set; }
    }
}
