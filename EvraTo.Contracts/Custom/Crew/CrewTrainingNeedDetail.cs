/*
 * Carries one training need as a data contract: its status, description, when and by whom it was
 * raised, links to service, appraisal and onboard appraisal records, course and document
 * descriptions, and a validation status with its short code and color code. Dates are nullable, so
 * a missing raise or close date stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewTrainingNeedDetail
    {
        [DataMember]
        public string TrainingNeedId { get; set; }
        [DataMember]
        public string TrainingStatusId { get; set; }
        [DataMember]
        public string TrainingStatusDescription { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public DateTime? RaisedOnDate { get; set; }
        [DataMember]
        public string RaisedBy { get; set; }
        [DataMember]
        public string ServiceRecordId { get; set; }
        [DataMember]
        public string AppraisalRecordId { get; set; }
        [DataMember]
        public string OnboardAppraisalId { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string CourseDescription { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string CourseId { get; set; }
        [DataMember]
        public DateTime? EstimatedCloseDate { get; set; }
        /// <summary>
        /// Nullable int, unlike the string TrainingStatusId, so a need with no validation status
        /// arrives as null rather than zero.
        /// </summary>
        [DataMember]
        public int? ValidationStatusId { get; set; }
        [DataMember]
        public string ValidationStatusDescription { get; set; }
        [DataMember]
        public string ValidationStatusShortCode { get; set; }
        [DataMember]
        public string ValidationStatusColorCode { get; set; }
    }
}
