/*
 * Carries one vessel risk assessment record as a data contract, with its identifiers, scheduling
 * dates, flags and a list of hazard details; only the [DataMember] properties are serialized.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class VesselAssessment
    {
        [DataMember]
        public string WorkActivityId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public int? RefNo { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string ActivityDescription { get; set; }
        /// <summary>
        /// Nullable, so a missing interval arrives as null rather than 0. LastAssessment and
        /// NextAssessment are not nullable, so either one holds DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public int? Interval { get; set; }
        [DataMember]
        public DateTime LastAssessment { get; set; }
        [DataMember]
        public DateTime NextAssessment { get; set; }
        [DataMember]
        public bool Active { get; set; }
        [DataMember]
        public string UpdatedSite { get; set; }
        [DataMember]
        public bool CRM { get; set; }
        [DataMember]
        public bool Moc { get; set; }
        [DataMember]
        public string ReviewTeam { get; set; }
        [DataMember]
        public string RavId { get; set; }
        /// <summary>
        /// Null unless the sender fills it.
        /// </summary>
        [DataMember]
        public List<HazardsDetail> VesselAssessmentHazardDetails { get; set; }
    }
}
