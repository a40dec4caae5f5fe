/*
 * Per-vessel risk assessment summary. It holds the vessel's identity and built date, a hazard id,
 * and counts for overdue, void, total, average and medium-and-above items.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselDescription { get; set; }
        [DataMember]
        public string RiskAssessmentVesselId { get; set; }
        [DataMember]
        public DateTime? VesselBuiltDate { get; set; }
        [DataMember]
        public string RiskAssessmentHazardId { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public int OverDue { get; set; }
        [DataMember]
        public int Void { get; set; }
        [DataMember]
        public int Total { get; set; }
        /// <summary>
        /// Average is an int, so any fractional average must be rounded or truncated before it is
        /// stored here.
        /// </summary>
        [DataMember]
        public int Average { get; set; }
        [DataMember]
        public int MediumAndAbove { get; set; }
        [DataMember]
        public int MediumAndAboveNoControl { get; set; }
        /// <summary>
        /// All counts are ints stored as given and default to 0, and nothing here keeps Total in
        /// step with the other counts.
        /// </summary>
        [DataMember]
        public int UpdatedInLast30Days { get; set; }
        /// <summary>
        /// This non-nullable bool reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsNextPositionAvailable { get; set; }
    }
}
