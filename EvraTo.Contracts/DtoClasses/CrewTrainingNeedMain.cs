/*
 * Carries one crew training need as a data contract. It links a course or document to a crew
 * member, together with appraisal, onboard report and service references, scheduling dates and a
 * validation status. The status is sent both as a nullable integer (CouValidationStatus) and as
 * description, short code and colour code strings, and nothing here keeps them consistent. Vessel
 * ids and names appear in three pairs, one each for appraisal, onboard report and service.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewTrainingNeedMain
    {
        [DataMember]
        public DateTime? ActualTrainDate { get; set; }
        [DataMember]
        public string AppraisalId { get; set; }
        [DataMember]
        public string AppraisalVesselId { get; set; }
        [DataMember]
        public string AppraisalVesselName { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public int? CouDeliveryMode { get; set; }
        [DataMember]
        public string CourseId { get; set; }
        [DataMember]
        public string CourseRecommended { get; set; }
        [DataMember]
        public int? CouValidationStatus { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewManagerUserId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocId { get; set; }
        /// <summary>
        /// IsCancelled is bool?, so null, false and true are three distinct states.
        /// </summary>
        [DataMember]
        public bool? IsCancelled { get; set; }
        [DataMember]
        public bool? IsMandatoryRequirement { get; set; }
        [DataMember]
        public DateTime? OnboardReportDate { get; set; }
        [DataMember]
        public string OnboardVesselId { get; set; }
        [DataMember]
        public string OnboardVesselName { get; set; }
        [DataMember]
        public string RaisedBy { get; set; }
        [DataMember]
        public DateTime? SchTrainDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string ServiceVesselId { get; set; }
        [DataMember]
        public string ServiceVesselName { get; set; }
        [DataMember]
        public string TrainingComments { get; set; }
        [DataMember]
        public string TrainingNeedId { get; set; }
        [DataMember]
        public string TrainingStatusId { get; set; }
        [DataMember]
        public string CrewManagerUserName { get; set; }
        [DataMember]
        public string ValidationStatusDescription { get; set; }
        [DataMember]
        public string ValidationStatusShortCode { get; set; }
        /// <summary>
        /// The colour code is passed as a plain string, and no format is enforced at this layer.
        /// </summary>
        [DataMember]
        public string ValidationStatusColorCode { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        /// <summary>
        /// AppraisalReportDate and RaisedOn are non-nullable, unlike every other date in this type,
        /// so an unset value arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime AppraisalReportDate { get; set; }
        [DataMember]
        public DateTime RaisedOn { get; set; }
    }
}
