/*
 * Carries one OfficeMOC risk assessment with its hazards as a data contract. Every property is a
 * data member and there is no logic attached. The hazard list uses OfficeMOCHazardDetail from the
 * contracts' custom namespace, written fully qualified, so no using directive brings it in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeMoc
{
    [DataContract]
    public class OfficeMOCRiskAssessmentDetail
    {
        [DataMember]
        public string MrkId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string WorkActivityId { get; set; }
        [DataMember]
        public string WorkActivityDescription { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public int RefNumber { get; set; }
        [DataMember]
        public int Interval { get; set; }
        /// <summary>
        /// LastAssessment and NextAssessment are both nullable and stored independently. Nothing
        /// here derives NextAssessment from LastAssessment and Interval.
        /// </summary>
        [DataMember]
        public DateTime? LastAssessment { get; set; }
        [DataMember]
        public DateTime? NextAssessment { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string MaxRiskFactorDescription { get; set; }
        [DataMember]
        public int MaxRiskCount { get; set; }
        [DataMember]
        public string AverageRiskFactorDescription { get; set; }
        /// <summary>
        /// This is a double, unlike the int MaxRiskCount, so a fractional average is kept.
        /// </summary>
        [DataMember]
        public double AverageRiskCount { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string EtdId { get; set; }
        /// <summary>
        /// This list is null unless set, because it has no initializer; check it before iterating.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.OfficeManagementOfChange.OfficeMOCHazardDetail> HazardList { get; set; }
    }
}
