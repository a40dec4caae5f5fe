/*
 * Preview request for a vessel's risk assessments within an optional date range, with activity
 * text, active and overdue flags and a RiskAssessment value.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentPreviewRequest
    {
        /// <summary>
        /// StartDate and EndDate are nullable, so either one can be omitted.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RiskAssessmentVesselId { get; set; }
        [DataMember]
        public string WorkActivityDescription { get; set; }
        [DataMember]
        public bool ActiveStatus { get; set; }
        /// <summary>
        /// The property shares its name with its type, RiskAssessment, which comes from the
        /// imported Vessel enumerations namespace.
        /// </summary>
        [DataMember]
        public RiskAssessment RiskAssessment { get; set; }
        [DataMember]
        public bool IsOverDue { get; set; }
    }
}
