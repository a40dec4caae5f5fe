/*
 * Carries one crew appraisal. It records who is appraised and on which vessel, rank and service,
 * the comments of each reviewer role, review and lock state, and the per-question answers in
 * CrewAppraisalResults. The flags and most dates are nullable, so null separates "not given" from
 * false or a real date. ReportDate and ReviewFrom are plain DateTime and read as DateTime.MinValue
 * when a sender leaves them out. Ids sit beside display text such as RankDescription and
 * VesselName, and nothing here keeps the two consistent.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewAppraisalMainTypes
{
    [DataContract]
    public class CrewAppraisalMain
    {
        [DataMember]
        public string AppraisalId { get; set; }
        [DataMember]
        public string AppraisalReasonId { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        [DataMember]
        public string AppraisalTemplateId { get; set; }
        [DataMember]
        public string AppraisalType { get; set; }
        [DataMember]
        public string AppReviewerComment { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string CrewManagerId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        /// <summary>
        /// Has three states: true, false, or null when not supplied. A check such as == true treats
        /// null as not cancelled.
        /// </summary>
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public bool? IsLocked { get; set; }
        [DataMember]
        public bool? IsTrainingLinked { get; set; }
        /// <summary>
        /// Separate from IsLocked, and nothing here sets one from the other.
        /// </summary>
        [DataMember]
        public DateTime? LockedDate { get; set; }
        [DataMember]
        public DateTime? ManagerReviewDate { get; set; }
        [DataMember]
        public string MasterComments { get; set; }
        [DataMember]
        public string MasterCrewId { get; set; }
        [DataMember]
        public string MasterName { get; set; }
        [DataMember]
        public string OfficerComments { get; set; }
        [DataMember]
        public string OfficerCrewId { get; set; }
        [DataMember]
        public string OfficerName { get; set; }
        [DataMember]
        public string PromoteId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public DateTime? ReviewedOn { get; set; }
        [DataMember]
        public string ReviewerUserId { get; set; }
        [DataMember]
        public DateTime? ReviewTo { get; set; }
        [DataMember]
        public string SeafarerComments { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string SuperintendentComments { get; set; }
        [DataMember]
        public string SuperintendentCrewId { get; set; }
        [DataMember]
        public string SuperintendentCrewName { get; set; }
        [DataMember]
        public string TrainingActionComments { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string ReviewedByUser { get; set; }
        [DataMember]
        public string CreatedByUser { get; set; }
        [DataMember]
        public string ActualAppraisalType { get; set; }
        [DataMember]
        public DateTime ReportDate { get; set; }
        /// <summary>
        /// Pairs with the nullable ReviewTo, so a review period can have a fixed start and an open
        /// end.
        /// </summary>
        [DataMember]
        public DateTime ReviewFrom { get; set; }
        /// <summary>
        /// Each result refers to its AppraisalTemplateId and QuestionId. The list is null when the
        /// message omits it.
        /// </summary>
        [DataMember]
        public List<CrewAppraisalResult> CrewAppraisalResults { get; set; }
    }
}
