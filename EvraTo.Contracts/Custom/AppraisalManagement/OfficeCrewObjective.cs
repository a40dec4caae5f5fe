/*
 * Office-side view of one crew objective with its crew, vessel and rank context, the current and
 * next status, due dates and the latest review details. All members are plain serialized
 * properties, none computed from another, so a pairing such as StatusId with StatusDesc holds only
 * if the sender keeps it.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class OfficeCrewObjective
    {
        [DataMember]
        public string CojId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string CohId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDesc { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool? IsAgreed { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Kept apart from DueDate, like NextStatusId from StatusId, so both the current and the
        /// next value travel in one object.
        /// </summary>
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        /// <summary>
        /// Nullable, unlike ServiceActiveStatusId, so a missing source type stays null.
        /// </summary>
        [DataMember]
        public int? SourceTypeId { get; set; }
        [DataMember]
        public bool HasHistory { get; set; }
        /// <summary>
        /// The reviewer appears as ReviewedBy, ReviewedByCrewId, ReviewedByName and a first and
        /// last name pair; these are independent strings and may disagree.
        /// </summary>
        [DataMember]
        public string ReviewedBy { get; set; }
        [DataMember]
        public string ReviewedByCrewId { get; set; }
        [DataMember]
        public string ReviewedByName { get; set; }
        [DataMember]
        public string NextStatusId { get; set; }
        [DataMember]
        public string NextStatusDescription { get; set; }
        [DataMember]
        public string ReviewNotes { get; set; }
        [DataMember]
        public DateTime? ReviewDate { get; set; }
        [DataMember]
        public string ReviewedByFirstName { get; set; }
        [DataMember]
        public string ReviewedByLastName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// StartDate and EndDate are nullable and unchecked against each other.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Non-nullable int, so an absent value reads as 0 and cannot be told from a real 0.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string Supdt_UsrId { get; set; }
    }
}
