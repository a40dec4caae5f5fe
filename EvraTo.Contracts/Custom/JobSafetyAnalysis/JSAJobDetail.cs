/*
 * Gathers a whole job safety analysis record into one data contract. It covers job, vessel and job
 * type identity, start, end and meeting times, reason and details, the responsible crew and work
 * authority, review flags and comments, and a control measures acknowledgement. It nests lists of
 * attributes, additional hazards, risk assessments, crew, task breakdowns and components, and
 * SaveJSAJobDetailRequest wraps it. Every nested list is null unless the sender supplies it, so
 * code that walks the tree must check each level.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JSAJobDetail
    {
        /// <summary>
        /// Resolves to the JSAAttributeDetail in this same namespace, and the qualification changes
        /// nothing in the serialized form.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.JobSafetyAnalysis.JSAAttributeDetail> AttributeList { get; set; }
        [DataMember]
        public List<JSAHazardDetail> AdditionalHazardList { get; set; }
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string JobName { get; set; }
        /// <summary>
        /// Each JSARiskAssessmentDetail carries its own HazardList, so hazards can appear at two
        /// depths: under risk assessments here and directly in AdditionalHazardList.
        /// </summary>
        [DataMember]
        public List<JSARiskAssessmentDetail> RiskAssessments { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string Details { get; set; }
        [DataMember]
        public DateTime? EndDateTime { get; set; }
        [DataMember]
        public DateTime? MeetingDate { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public DateTime? StartDateTime { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string JobTypeId { get; set; }
        [DataMember]
        public string JobTypeName { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Nullable, so an unanswered review question stays null; the property name, spelled as it
        /// stands, is the serialized member name.
        /// </summary>
        [DataMember]
        public bool? IsRaAdquatelyDefined { get; set; }
        [DataMember]
        public bool? IsCriticalOperation { get; set; }
        [DataMember]
        public string OfficeComments { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public string WorkAuthorityCrewId { get; set; }
        [DataMember]
        public string WorkAuthorityCrewTempId { get; set; }
        [DataMember]
        public string WorkAuthorityRankId { get; set; }
        [DataMember]
        public string WorkAuthorityCrewForeName { get; set; }
        [DataMember]
        public string WorkAuthorityCrewLastName { get; set; }
        /// <summary>
        /// The four acknowledgement fields, the date and IsControlMeasuresAcknowledged are all set
        /// independently, and nothing in this class keeps the flag in step with them.
        /// </summary>
        [DataMember]
        public string ControlMeasuresAcknowledgedByUserId { get; set; }
        [DataMember]
        public string ControlMeasuresAcknowledgedByUserName { get; set; }
        [DataMember]
        public string ControlMeasuresAcknowledgedByUserRoleId { get; set; }
        [DataMember]
        public string ControlMeasuresAcknowledgedByUserRole { get; set; }
        [DataMember]
        public DateTime? ControlMeasuresAcknowledgedDate { get; set; }
        [DataMember]
        public string Rank { get; set; }
        /// <summary>
        /// JobActive, IsWorkAuthorityResponsiblePerson and IsControlMeasuresAcknowledged are plain
        /// bools, so each reads as false when absent.
        /// </summary>
        [DataMember]
        public bool JobActive { get; set; }
        [DataMember]
        public bool IsWorkAuthorityResponsiblePerson { get; set; }
        [DataMember]
        public bool IsControlMeasuresAcknowledged { get; set; }
        [DataMember]
        public List<JSACrewDetail> CrewList { get; set; }
        [DataMember]
        public List<JSATaskBreakdownDetail> TaskBreakdownList { get; set; }
        [DataMember]
        public List<JSAComponentDetail> ComponentList { get; set; }
    }
}
