/*
 * A risk assessment as a data contract, holding its hazards as a nested HazardDetail list together
 * with reference number, originator, system area, work activity, and the maximum and average risk
 * figures with their descriptions. It is used both in RescheduleWorkOrderDetail.RiskAssessment and
 * in SaveRiskAssessmentDetailRequest, so changing it changes both messages.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RiskAssessmentDetail
    {
        /// <summary>
        /// HazardList has no initializer and stays null until it is assigned.
        /// </summary>
        [DataMember]
        public List<HazardDetail> HazardList { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string RraId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public int MaxRiskCount { get; set; }
        [DataMember]
        public string MaxRiskFactorDescription { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string WorkActivityDescription { get; set; }
        /// <summary>
        /// AverageRiskCount is a double, while MaxRiskCount and RefNumber are int, so an average
        /// such as 2.5 keeps its fraction.
        /// </summary>
        [DataMember]
        public double AverageRiskCount { get; set; }
        [DataMember]
        public string AverageRiskFactorDescription { get; set; }
        [DataMember]
        public string MlaIdSource { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string WorkActivityId { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        /// <summary>
        /// IsDefaultRA and IsDeleted read false when a sender omits them.
        /// </summary>
        [DataMember]
        public bool IsDefaultRA { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
    }
}
