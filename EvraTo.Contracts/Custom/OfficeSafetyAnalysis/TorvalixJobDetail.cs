/*
 * Carries a full Torvalix job: the job and vessel, reason and details, and the offices and
 * managers as id and name pairs. It also holds the port and lineup dates, status, creator and
 * approval date. It nests the crew list, the risk assessments, each holding its own hazards, and a
 * separate list of additional hazards, joining TorvalixCrewDetail, TorvalixRiskAssessmentDetail
 * and TorvalixHazardDetail into one graph.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.OfficeSafetyAnalysis
{
    [DataContract]
    public class TorvalixJobDetail
    {
        /// <summary>
        /// DataContractSerializer does not run constructors, so any of these three lists that the
        /// sender omits arrives as null rather than empty.
        /// </summary>
        [DataMember]
        public List<TorvalixCrewDetail> CrewList { get; set; }
        [DataMember]
        public List<TorvalixRiskAssessmentDetail> RiskAssessments { get; set; }
        /// <summary>
        /// Uses the same TorvalixHazardDetail type as each risk assessment's HazardList, so hazards
        /// in both places share one shape.
        /// </summary>
        [DataMember]
        public List<TorvalixHazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public string JobExtensionId { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string RiskFactorId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RiskFactorDescription { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LineuplId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string TechnicalOfficeDescription { get; set; }
        [DataMember]
        public string PlanningOfficeId { get; set; }
        [DataMember]
        public string PlanningOfficeDescription { get; set; }
        [DataMember]
        public string SuperintendentId { get; set; }
        [DataMember]
        public string SuperintendentName { get; set; }
        [DataMember]
        public string PlanningManagerId { get; set; }
        [DataMember]
        public string PlanningManagerName { get; set; }
        [DataMember]
        public string MobilisationManagerId { get; set; }
        [DataMember]
        public string MobilisationManagerName { get; set; }
        [DataMember]
        public string PortId { get; set; }
        [DataMember]
        public string PortDescription { get; set; }
        /// <summary>
        /// Joining and lineup dates are nullable, unlike CreatedOn, which is sent as
        /// DateTime.MinValue when unset.
        /// </summary>
        [DataMember]
        public DateTime? DateOfJoining { get; set; }
        [DataMember]
        public DateTime? LineupArrivalDate { get; set; }
        [DataMember]
        public DateTime? LineupDepartureDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? ApprovalDate { get; set; }
        /// <summary>
        /// Plain bool, so an omitted JobActive arrives as false.
        /// </summary>
        [DataMember]
        public bool JobActive { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
    }
}
