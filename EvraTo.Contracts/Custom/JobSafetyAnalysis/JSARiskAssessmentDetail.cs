/*
 * Describes one risk assessment inside a job safety analysis, held in
 * JSAJobDetail.RiskAssessments. Its member names match those of the navigation and filter
 * contracts, except that HazardList here is a list of JSAHazardDetail rather than of object. That
 * typing lets each hazard, with its nested further control measures, serialize without known-type
 * resolution. Identity, vessel, status, work activity, system area, assessment dates, and maximum
 * and average risk figures sit alongside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSARiskAssessmentDetail
    {
        /// <summary>
        /// Has no initializer, so the sender must supply it or it stays null.
        /// </summary>
        [DataMember]
        public List<JSAHazardDetail> HazardList { get; set; }
        [DataMember]
        public string RagId { get; set; }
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
        /// A double, unlike the int MaxRiskCount, so a fractional value survives serialization.
        /// </summary>
        [DataMember]
        public double AverageRiskCount { get; set; }
        [DataMember]
        public string AverageRiskFactorDescription { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string WorkActivityId { get; set; }
        /// <summary>
        /// LastAssessment and NextAssessment are nullable, and this class computes neither of them
        /// from Interval.
        /// </summary>
        [DataMember]
        public DateTime? LastAssessment { get; set; }
        [DataMember]
        public DateTime? NextAssessment { get; set; }
        [DataMember]
        public RiskAssessment? RiskAssessmentFilter { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public string JsaStatusId { get; set; }
        [DataMember]
        public string JraId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public int ReferenceNumber { get; set; }
        [DataMember]
        public string WorkActivityName { get; set; }
    }
}
