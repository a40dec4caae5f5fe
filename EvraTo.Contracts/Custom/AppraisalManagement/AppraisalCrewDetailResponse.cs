/*
 * Describes one crew member's appraisal state. It holds personal and rank details, department and
 * team, the name and rank of the appraiser, sign-on and sign-off dates, and last, next and due
 * appraisal dates with their ids. It also holds review and briefing dates, status fields,
 * completion flags, and counts of objectives, training needs and total appraisals. Every member is
 * a serialized auto-property with no logic, so nullable types mark the values that may be missing.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class AppraisalCrewDetailResponse
    {
        /// <summary>
        /// ActiveObjectives and TrainingNeeds are int?, so a crew member with no figure carries
        /// null, while TotalAppraisalCount is a plain int that defaults to 0.
        /// </summary>
        [DataMember]
        public int? ActiveObjectives { get; set; }
        /// <summary>
        /// AppraisalDueDate, NextAppraisalDate and NextAppraisalDueDate are three separate nullable
        /// dates; the class does not keep them consistent with one another.
        /// </summary>
        [DataMember]
        public DateTime? AppraisalDueDate { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        [DataMember]
        public string AppraisalStatusId { get; set; }
        /// <summary>
        /// The appraiser's name is split into first, middle and last parts, and its rank into
        /// description and short code; any of them may be null.
        /// </summary>
        [DataMember]
        public string AppraisedByFirstName { get; set; }
        [DataMember]
        public string AppraisedByLastName { get; set; }
        [DataMember]
        public string AppraisedByMiddleName { get; set; }
        [DataMember]
        public string AppraisedByRankDescription { get; set; }
        [DataMember]
        public string AppraisedByRankShortCode { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CurrentAppraisalCahId { get; set; }
        /// <summary>
        /// DateOfBirth is nullable, so an unknown birth date arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// These four plain bools read as false when omitted, so a missing flag looks the same as a
        /// real false.
        /// </summary>
        [DataMember]
        public bool IsAppraiseeRegisteredOnline { get; set; }
        [DataMember]
        public bool IsCompletedOnOffice { get; set; }
        [DataMember]
        public bool IsCompletedOnVessel { get; set; }
        [DataMember]
        public bool IsObjectivesReviewed { get; set; }
        [DataMember]
        public DateTime? JoiningBriefingDate { get; set; }
        [DataMember]
        public string LastAppraisalCahId { get; set; }
        [DataMember]
        public DateTime? LastAppraisalDate { get; set; }
        [DataMember]
        public string LastAppraisalSetId { get; set; }
        [DataMember]
        public DateTime? LastUpdatedOn { get; set; }
        [DataMember]
        public DateTime? MidTermReviewDate { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public DateTime? NextAppraisalDate { get; set; }
        [DataMember]
        public DateTime? NextAppraisalDueDate { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// RankSequenceNumber is a non-nullable int, so a crew member without one reads as 0.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        /// <summary>
        /// SasId is an int? while most other ids here are strings, so it can be null.
        /// </summary>
        [DataMember]
        public int? SasId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        /// <summary>
        /// SignOffDate and SignOnDate are nullable; a crew member still on board can carry a null
        /// SignOffDate.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string SurName { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        [DataMember]
        public int TotalAppraisalCount { get; set; }
        [DataMember]
        public int? TrainingNeeds { get; set; }
    }
}
