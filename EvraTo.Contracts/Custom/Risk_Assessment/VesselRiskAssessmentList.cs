/*
 * Holds one row of a vessel risk assessment listing: due date, hazard number, originator, system
 * area, activity text and aggregate risk figures.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselRiskAssessmentList
    {
        /// <summary>
        /// AverageResidualRisk is a decimal while MaxResidualRisk is an int, so an average such as
        /// 2.5 keeps its fraction but the maximum is a whole number.
        /// </summary>
        [DataMember]
        public decimal AverageResidualRisk { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public int HazardNo { get; set; }
        [DataMember]
        public int MaxResidualRisk { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string RiskAssessmentVesselId { get; set; }
        [DataMember]
        public int RiskCount { get; set; }
        [DataMember]
        public string SystemArea { get; set; }
        [DataMember]
        public string WorkActivityDescription { get; set; }
    }
}
