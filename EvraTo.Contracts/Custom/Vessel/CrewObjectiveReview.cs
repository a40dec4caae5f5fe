/*
 * Holds one review entry of a crew objective: the objective text and due dates, the review date,
 * notes and status, and the reviewer. The reviewer appears as an id, a crew id, a full name and
 * separate name parts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Vessel
{
    [DataContract]
    public class CrewObjectiveReview
    {
        [DataMember]
        public string ObjectiveDescription { get; set; }
        /// <summary>
        /// ObjectiveNextDueDate and ObjectiveDueDate are separate members, and nothing here keeps
        /// them in step.
        /// </summary>
        [DataMember]
        public DateTime? ObjectiveNextDueDate { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        [DataMember]
        public string ReviewNotes { get; set; }
        [DataMember]
        public string ReviewedByDescription { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CojId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string CohId { get; set; }
        [DataMember]
        public string ObjectiveStatusId { get; set; }
        /// <summary>
        /// Three-valued: true, false, or null when no answer was sent.
        /// </summary>
        [DataMember]
        public bool? IsAgreed { get; set; }
        [DataMember]
        public bool IsObjectiveHistoryPresent { get; set; }
        [DataMember]
        public string ReviewedBy { get; set; }
        [DataMember]
        public string ReviewedByCrewId { get; set; }
        /// <summary>
        /// ReviewedByName and the three name parts below are carried independently, and the class
        /// does not compose one from the others.
        /// </summary>
        [DataMember]
        public string ReviewedByName { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? ObjectiveDueDate { get; set; }
        [DataMember]
        public string ReviewedByFirstName { get; set; }
        [DataMember]
        public string ReviewedByMiddleName { get; set; }
        [DataMember]
        public string ReviewedByLastName { get; set; }
        /// <summary>
        /// IsDeleted and IsAddedByOffice are plain bools and read false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsAddedByOffice { get; set; }
        [DataMember]
        public string Supdt_UsrId { get; set; }
    }
}
