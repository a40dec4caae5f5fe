/*
 * Carries a vessel risk assessment query: a date window, active and overdue flags, a count and a
 * RiskAssessment enumeration value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselRiskAssessmentRequest
    {
        [DataMember]
        public bool ActiveStatus { get; set; }
        /// <summary>
        /// Not nullable, so an unset EndDate or StartDate arrives as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool IsOverDue { get; set; }
        [DataMember]
        public int RACount { get; set; }
        [DataMember]
        public RiskAssessment RiskAssessment { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
    }
}
