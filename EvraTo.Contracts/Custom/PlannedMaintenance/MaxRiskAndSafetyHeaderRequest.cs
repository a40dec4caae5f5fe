/*
 * Asks for the highest risk and the safety precaution count of one source on a vessel, with
 * separate source type ids for each side.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class MaxRiskAndSafetyHeaderRequest
    {
        [DataMember]
        public string RiskAssessmentSourceTypeId { get; set; }
        [DataMember]
        public string SafetyPrecautionsSourceTypeId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
