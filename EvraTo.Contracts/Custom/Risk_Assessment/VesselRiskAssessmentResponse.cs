/*
 * Returns one vessel risk assessment row with review dates, main work activity, originator,
 * reference number, residual risk, risk factor, type, and vessel and system area identifiers.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselRiskAssessmentResponse
    {
        [DataMember]
        public DateTime LastReviewDate { get; set; }
        [DataMember]
        public string MainWorkActivity { get; set; }
        [DataMember]
        public DateTime NextReviewDate { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public int ResidualRisk { get; set; }
        /// <summary>
        /// The serialized member name is exactly this property name, including its casing, so
        /// callers must match it.
        /// </summary>
        [DataMember]
        public int RiskAssessmentVesseLReference { get; set; }
        [DataMember]
        public string RiskAssessmentVesselOriginator { get; set; }
        [DataMember]
        public string RiskFactor { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
