/*
 * General header of a vessel risk assessment. It holds ids, reference, originator, work activity,
 * system area, interval, review team, assessment dates, flags and residual risk figures.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class RiskAssessmentGeneralDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RavId { get; set; }
        /// <summary>
        /// RefNo and Interval are nullable, so null differs from 0.
        /// </summary>
        [DataMember]
        public int? RefNo { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string WorkActivityId { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public int? Interval { get; set; }
        [DataMember]
        public string ReviewTeam { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// LastAssessment and NextAssessment are non-nullable and become DateTime.MinValue if
        /// unset, and neither is derived from the other through Interval here.
        /// </summary>
        [DataMember]
        public DateTime LastAssessment { get; set; }
        [DataMember]
        public DateTime NextAssessment { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public bool CRM { get; set; }
        [DataMember]
        public bool Moc { get; set; }
        /// <summary>
        /// The maximum is an int but the average is a decimal, so an average of residual risks 2
        /// and 3 can be 2.5.
        /// </summary>
        [DataMember]
        public int MaxResidualRisk { get; set; }
        [DataMember]
        public decimal AverageResidualRisk { get; set; }
    }
}
